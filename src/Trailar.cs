using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Trailar : MonoBehaviour
{
  public Image CarLife;
  float Life;

  // Start is called before the first frame update
  void Start()
  {
    if (PlayerPrefs.GetInt ("Mode") == 1) 
    {
      Life = 0.5f;
    } 
    else if (PlayerPrefs.GetInt ("Mode") == 2) 
    {
      Life = 0.2f;
    }
  }

  void Update() {

  }

  void OnCollisionEnter(Collision other)
  {
    if(other.collider.CompareTag("City"))
    {
      CarLife.fillAmount -= Life;
      if(CarLife.fillAmount <= 0.1f)
      {
        GameObject JOin = GameObject.FindGameObjectWithTag("MainCamera");
        if (JOin) {

          Play_Area Obj1 = JOin.GetComponent<Play_Area> ();
          Obj1.Game_Over ();
        }
      }
    }
    if(other.collider.CompareTag("Male"))
    {
      GameObject atAni = GameObject.Find ("forSound");
      if (atAni) {

        BGSound puga = atAni.GetComponent<BGSound> ();
        puga.Man_Hit ();
      }

      CarLife.fillAmount -= Life;
      if(CarLife.fillAmount <= 0.1f)
      {
        GameObject JOin = GameObject.FindGameObjectWithTag("MainCamera");
        if (JOin) {

          Play_Area Obj1 = JOin.GetComponent<Play_Area> ();
          Obj1.Game_Over ();
        }
      }
    }
    if(other.collider.CompareTag("Female"))
    {
      GameObject atAni = GameObject.Find ("forSound");
      if (atAni) {

        BGSound puga = atAni.GetComponent<BGSound> ();
        puga.Girl_Hit ();
      }

      CarLife.fillAmount -= Life;
      if(CarLife.fillAmount <= 0.1f)
      {
        GameObject JOin = GameObject.FindGameObjectWithTag("MainCamera");
        if (JOin) {

          Play_Area Obj1 = JOin.GetComponent<Play_Area> ();
          Obj1.Game_Over ();
        }
      }
    }
    if(other.collider.CompareTag("AI_Car"))
    {
      CarLife.fillAmount -= Life;
      if(CarLife.fillAmount <= 0.1f)
      {
        GameObject JOin = GameObject.FindGameObjectWithTag("MainCamera");
        if (JOin) {

          Play_Area Obj1 = JOin.GetComponent<Play_Area> ();
          Obj1.Game_Over ();
        }
      }
    }



  }

  void OnTriggerEnter(Collider other)
  {
    if(other.CompareTag("CheckPoint"))
    {

      GameObject JOin = GameObject.FindGameObjectWithTag("MainCamera");
      if (JOin) {

        Level Obj1 = JOin.GetComponent<Level> ();
        Obj1.ShowNextPoint ();
      }

      GameObject atAni = GameObject.Find ("forSound");
      if (atAni) {

        BGSound puga = atAni.GetComponent<BGSound> ();
        puga.Coin_S ();
      }
    }
  }
}
