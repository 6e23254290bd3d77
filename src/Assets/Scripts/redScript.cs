/*
 * Casts a ray each frame from this light toward target. It sets redVal to 0.5 when the first thing
 * struck is tagged obj and to 0 otherwise, then draws a red-to-white line to the struck object.
 */
using UnityEngine;

public class redScript : MonoBehaviour {

    public Transform target;
    public float dstToTarget = 40;
    private Vector3 dirToTarget;

    public Material m;
    public Color c;
    public float redVal;
    private Vector3 lightHits;

    // Use this for initialization
    void Start () {
        // The light is turned toward target only once, but the ray direction is recomputed from
        // both positions every frame, so the ray follows a moving target.
        transform.LookAt(target);
    }
	
	// Update is called once per frame
	void Update () {
        CheckIfHit();
        DrawLightRay();
    }

    void CheckIfHit()
    {
        dirToTarget = (target.position - transform.position).normalized;
        RaycastHit hit;
        if (Physics.Raycast(transform.position, dirToTarget, out hit, dstToTarget) && hit.collider.CompareTag("obj"))
        {
            redVal = .5f;
        }
        else
            redVal = 0f;
        if (hit.collider != null)
            lightHits = hit.transform.position;

    }

    void DrawLightRay()
    {
        LineRenderer lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.startColor = Color.red;
        lineRenderer.endColor = Color.white;
        lineRenderer.numPositions = 2;
        lineRenderer.SetPosition(0, transform.position);
        lineRenderer.SetPosition(1, lightHits);
    }
}
