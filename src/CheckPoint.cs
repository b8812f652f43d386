using UnityEngine;

public class CheckPoint : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Renderer rend = GetComponent<Renderer>();
        rend.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Mesh_001")
        {
            LevelCore.SetCheckPoint(gameObject.transform.position, gameObject.transform.eulerAngles);
        }
    }
}
