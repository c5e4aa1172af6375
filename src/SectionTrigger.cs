/*
 * Each time a collider tagged Trigger enters, spawns a road section at testerZ and advances that
 * mark by addZ.
 */
using UnityEngine;

public class SectionTrigger : MonoBehaviour
{
    public int testerZ;
    public int addZ;
    public GameObject roadSection;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Trigger"))
        {
            print("Tagged!");
            Instantiate(roadSection, new Vector3(0.0f, 0.0f, testerZ), Quaternion.identity);
            // With testerZ 30 and addZ 20, sections appear at 30, 50, 70.
            testerZ = testerZ + addZ;
        }
    }
}
