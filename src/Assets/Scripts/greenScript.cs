/*
 * Casts a ray each frame from this light toward target. It sets greenVal to 0.5 only when the
 * first thing struck is tagged obj and to 0 otherwise, then draws a green-to-white line to the
 * struck object.
 */
using UnityEngine;

public class greenScript : MonoBehaviour
{
    public Transform target;
    public float dstToTarget = 40;
    private Vector3 dirToTarget;

    public Material m;
    public Color c;
    public float greenVal;
    private Vector3 lightHits;

    // Use this for initialization
    void Start()
    {
        transform.LookAt(target);
    }

    // Update is called once per frame
    void Update()
    {
        CheckIfHit();
        DrawLightRay();
    }

    void CheckIfHit()
    {
        dirToTarget = (target.position - transform.position).normalized;
        RaycastHit hit;
        if (Physics.Raycast(transform.position, dirToTarget, out hit, dstToTarget) && hit.collider.CompareTag("obj"))
        {
            greenVal = .5f;
        }
        else
        {
            greenVal = 0f;
        }
        // On a miss the line end keeps its last position, which is the world origin until the
        // first hit.
        if (hit.collider != null)
            lightHits = hit.transform.position;
    }

    void DrawLightRay()
    {
        LineRenderer lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.numPositions = 2;
        lineRenderer.startColor = Color.green;
        lineRenderer.endColor = Color.white;
        lineRenderer.SetPosition(0, transform.position);
        lineRenderer.SetPosition(1, lightHits);
    }
}
