/*
 * Draws the waypoint chain in the editor: each child transform, in hierarchy order, is joined to
 * the one before it by a white line and marked with a wire sphere of radius 0.3.
 */
using System.Collections.Generic;
using UnityEngine;

public class Resetpoints : MonoBehaviour {
	private Color rayColor = Color.white;

	private List<Transform> path;

    void OnDrawGizmos() {

		Gizmos.color = rayColor;
		Transform[] Path = transform.GetComponentsInChildren<Transform>();
		path = new List<Transform>();
		foreach (Transform item in Path) {
			if(item != this.transform)
			{
				path.Add(item);
			}
		}
        for (int i = 0; i < path.Count; i++) { 
		Vector3 p1 = path [i].position; 

			// The first point has no predecessor, so it gets neither a line nor a sphere.
			if (i > 0) { 
				Vector3 p2 = path [i - 1].position; 
				Gizmos.DrawLine (p2, p1); 
				Gizmos.DrawWireSphere(p1 ,0.3f);
			} 
		} 
    }
}
