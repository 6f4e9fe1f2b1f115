using UnityEngine;
using System.Collections.Generic;

public class TankWaypointEditor : MonoBehaviour {

	// Use this for initialization
  List<Vector3> wayPoints = new List<Vector3>();
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
  /// <summary>
  /// Editor view that draws a blue sphere of radius 1 at each child to show the path.
  /// </summary>
  void OnDrawGizmos()
  {
    foreach (Transform child in

         transform)
    {
      wayPoints.Add(child.position);
      Gizmos.color = Color.blue;
      Gizmos.DrawSphere(child.position, 1f);
    }
  }
}
