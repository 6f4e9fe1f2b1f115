/*
 * Keeps an enemy health bar facing the player ship and sizes its width from the parent's
 * MoveAiTank pd.
 */
using UnityEngine;

public class TargetRectDisplay : MonoBehaviour {
  MoveAiTank enemy;
	// Use this for initialization
  Transform playerPos;
  private float health;
	void Start () {
    
    GameObject go=GameObject.FindWithTag("MyShip");
    playerPos = go.transform;
     enemy = transform.parent.GetComponent<MoveAiTank>();
	}
	
	// Update is called once per frame
	void Update () {
	   // pd 100 gives width 2.5; under 1.2 (pd below 48) the bar turns red and stays red.
	   health=2.5f*enemy.pd/100;
  

  transform.LookAt(playerPos, Vector3.up);
  transform.localScale = new Vector3(health, 0.2f, 0.01f);
  if (health < 1.2f)
  {
    transform.GetComponent<Renderer>().material.color = Color.red;
  }
  }
}
