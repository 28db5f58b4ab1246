using UnityEngine;

public class Forword : MonoBehaviour
{
  // Start is called before the first frame update
  void Start()
  {

  }

  // Update is called once per frame
  void Update()
  {

  }

  void OnCollisionEnter(Collision other)
  {
    if (Play_Area.Stop) 
    {
      if(other.collider.CompareTag("Lift"))
      {
      }
    }

  }
}
