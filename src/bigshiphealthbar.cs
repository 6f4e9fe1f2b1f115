using UnityEngine;
using GlobalScripts;
public class bigshiphealthbar : MonoBehaviour
{
	private MoveAiTank enemy;
	private Transform playerPos;
	private float health;
	// Use this for initialization
	void Start ()
	{
		GameObject player = GameObject.FindWithTag ("MyShip");
		playerPos = player.transform;//ai타겟

		enemy = transform.parent.GetComponent<MoveAiTank> ();//탱크스크립트 

	}
	
	// Update is called once per frame
	void Update ()
	{
		// Width is 0.3 at pd 100 and 0.15 at pd 50, so the bar turns red only once pd drops below
		// 50.
		health = 0.3f * enemy.pd / 100.0f;
		transform.LookAt (playerPos, Vector3.up);//플레이어쪽 시선
		
		transform.localScale = new Vector3 (health, 0.02f, 0.001f);//길이 줄어듬
		if (health < 0.15f) {
			
			// The colour is never set back, so the bar stays red even if pd rises again.
			transform.GetComponent<Renderer> ().material.color = Color.red;//체력에 따라서 색 변함
		}
		
	}
}
