/*
 * Casts a ray each frame from this light toward target. It sets blueVal to 0.5 when the ray
 * strikes an object tagged obj and to 0 when it strikes anything else, then draws a blue-to-white
 * line to the struck object's position.
 */
using UnityEngine;

public class blueScript : MonoBehaviour
{
    public Transform target;
    public float dstToTarget = 40;
    private Vector3 dirToTarget;

    public Material m;
    public Color c;
    public float blueVal;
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
        // On a miss nothing is updated, so blueVal and the line end keep their last values; before
        // any hit, the line ends at the world origin.
        if (Physics.Raycast(transform.position, dirToTarget, out hit, dstToTarget))
        {
            if (hit.collider.CompareTag("obj"))
                blueVal = .5f;
            else
                blueVal = 0.0f;
            lightHits = hit.transform.position;
        }
    }

    void DrawLightRay()
    {
        LineRenderer lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.startColor = Color.blue;
        lineRenderer.endColor = Color.white;
        lineRenderer.numPositions = 2;
        lineRenderer.SetPosition(0, transform.position);
        lineRenderer.SetPosition(1, lightHits);
    }
}
