/*
 * Tracks damage to a vehicle, shown as an Image fill, and reacts to its collisions and trigger
 * entries. Each hit on a City, Male, Female or AI_Car collider subtracts a mode-dependent amount
 * from the fill, with a sound for the Male and Female tags. Once the fill is 0.1 or less it calls
 * Play_Area.Game_Over on the main camera. Entering a CheckPoint trigger calls Level.ShowNextPoint
 * and plays a coin sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Trailar : MonoBehaviour
{
  public Image CarLife;
  /// <summary>
  /// Damage per hit is 0.5 in mode 1 and 0.2 in mode 2; for any other mode it stays 0, so hits
  /// never drain the bar.
  /// </summary>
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
      // Starting from a full bar in mode 2, the fill goes 0.8, 0.6, 0.4, 0.2, then about 0 on the
      // fifth hit, which ends the game; in mode 1 the second hit does.
      if(CarLife.fillAmount <= 0.1f)
      {
        GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        if (mainCamera) {

          Play_Area playArea = mainCamera.GetComponent<Play_Area> ();
          playArea.Game_Over ();
        }
      }
    }
    if(other.collider.CompareTag("Male"))
    {
      GameObject forSound = GameObject.Find ("forSound");
      if (forSound) {

        BGSound bgSound = forSound.GetComponent<BGSound> ();
        bgSound.Man_Hit ();
      }

      CarLife.fillAmount -= Life;
      if(CarLife.fillAmount <= 0.1f)
      {
        GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        if (mainCamera) {

          Play_Area playArea = mainCamera.GetComponent<Play_Area> ();
          playArea.Game_Over ();
        }
      }
    }
    if(other.collider.CompareTag("Female"))
    {
      GameObject forSound = GameObject.Find ("forSound");
      if (forSound) {

        BGSound bgSound = forSound.GetComponent<BGSound> ();
        bgSound.Girl_Hit ();
      }

      CarLife.fillAmount -= Life;
      if(CarLife.fillAmount <= 0.1f)
      {
        GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        if (mainCamera) {

          Play_Area playArea = mainCamera.GetComponent<Play_Area> ();
          playArea.Game_Over ();
        }
      }
    }
    if(other.collider.CompareTag("AI_Car"))
    {
      CarLife.fillAmount -= Life;
      if(CarLife.fillAmount <= 0.1f)
      {
        GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        if (mainCamera) {

          Play_Area playArea = mainCamera.GetComponent<Play_Area> ();
          playArea.Game_Over ();
        }
      }
    }



  }

  void OnTriggerEnter(Collider other)
  {
    if(other.CompareTag("CheckPoint"))
    {

      GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
      if (mainCamera) {

        Level level = mainCamera.GetComponent<Level> ();
        level.ShowNextPoint ();
      }

      GameObject forSound = GameObject.Find ("forSound");
      if (forSound) {

        BGSound bgSound = forSound.GetComponent<BGSound> ();
        bgSound.Coin_S ();
      }
    }
  }
}
