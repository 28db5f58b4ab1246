/*
 * Relays this trigger's contacts with cars, the player, trailers or characters to the
 * CharacterWalking above it, which pauses on enter and resumes on exit.
 */
using UnityEngine;

public class TriggerAICharacter : MonoBehaviour {
	private CharacterWalking AICharcter;

	void Start()
	{
		// GetComponentInParent checks this object first, then its ancestors.
		AICharcter = transform.GetComponentInParent<CharacterWalking> ();
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "AI_Car" || other.gameObject.tag == "Player" || other.gameObject.tag == "Character"  || other.gameObject.tag == "trailer")
		{
			AICharcter.TriggerEnter();
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "AI_Car" || other.gameObject.tag == "Player" || other.gameObject.tag == "Character" || other.gameObject.tag == "trailer")
		{
			AICharcter.TriggerExit ();
		}
	}
}
