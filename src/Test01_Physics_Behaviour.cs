/*
 * Each frame accelerates the rigidbody toward a random point, with a random strength between both
 * limits.
 */
using UnityEngine;

public class Test01_Physics_Behaviour : MonoBehaviour
{
    public float minForceStrength = 100;
    public float maxForceStrength = 8000;
    
    [SerializeField] private Rigidbody rb;
    
    private void Update()
    {
        // One Random.value scales every axis, so the target lies on the diagonal from the origin
        // to (1,1,1).
        Vector3 forceToApply = (Random.value * Vector3.one) - transform.position;
        Vector3 forceToApplyFinal = forceToApply.normalized * Random.Range(minForceStrength, maxForceStrength);
        rb.AddForce(forceToApplyFinal, ForceMode.Acceleration);
    }
}
