/*
 * Fires the turret's shells in response to static flags in GlobalInfo, and while a camera flag is
 * set it holds the main camera in front of a pivot. Update checks the flags every frame. It clears
 * the single-shot and multi-shot flags as it reads them, so each request fires once, and it
 * spreads a multi-shot over coroutines that wait different delays. All spawning pairs shellpos and
 * parPos by the same index, so parPos needs as many points as the shots use.
 */
using UnityEngine;
using System.Collections;
using GlobalScripts;
using UnityEngine.UI;

public class TurretController : MonoBehaviour {

	public GameObject[] shellpos;//발사체 발사위치 점
	public GameObject[] parPos;//섬광위치 점
	public GameObject TankShellPrefab;//발사체 블럭
	public GameObject TankShellParPrefab;//섬광효과 블럭
	public GameObject missilepar;//미사일 발사시 출력되는 불꽃블럭
	public GameObject mytank;//탱크위치
	public Transform aaa;//관전시 타겟
	public Transform specialCameraPos;//카메라 출력 장소
	int  minIndex;
	void Start(){


	}


	void Update () {
		if(GlobalInfo.istankshell){
			GlobalInfo.istankshell = false;
			Instantiate(TankShellPrefab,shellpos[0].transform.position,shellpos[0].transform.rotation);  
			Instantiate(TankShellParPrefab,shellpos[0].transform.position,shellpos[0].transform.rotation);  

			// The flash is parented to the turret so it follows the turret after spawning, while
			// the shell and its effect are left at the scene root.
			GameObject par = Instantiate(missilepar,parPos[0].transform.position,parPos[0].transform.rotation);
			
			par.transform.parent = transform;

		}
		if(GlobalInfo.isMultishell){
			GlobalInfo.isMultishell = false;
			// Only 3 or 5 launch points are handled; any other count drops the request, since the
			// flag is already cleared. The delays fire index 0 at 0.2 s, 1 at 0.3 s and 2 at 0.5
			// s, then 3 at 0.6 s and 4 at 0.7 s.
			if(shellpos.Length == 3){
				
				StartCoroutine(art1(0));
				StartCoroutine(art2(2));
				StartCoroutine(art3(1));
				
			}else if(shellpos.Length == 5){
		
				StartCoroutine(art1(0));
				StartCoroutine(art2(2));
				StartCoroutine(art3(1));
				
				StartCoroutine(art4(3));
				StartCoroutine(art5(4));
			}
		}

		// This flag is never cleared here, so the camera is repositioned every frame while it
		// stays set. The camera takes the pivot's rotation and sits along the pivot's forward at
		// the pivot-to-target distance: with aaa 12 units from specialCameraPos, the camera ends
		// 12 units ahead of it.
		if(GlobalInfo.cameraFlag){
			specialCameraPos.localRotation = Quaternion.identity;
			Camera.main.transform.parent = specialCameraPos;
			Camera.main.transform.localRotation = Quaternion.identity;
			Vector3 toTarget = aaa.position - specialCameraPos.position;
			Camera.main.transform.position = specialCameraPos.position + specialCameraPos.forward*(toTarget.magnitude);
		}



	}
	//============================프리팹 발생 시간차

	IEnumerator art1(int index){
		// Each artN coroutine waits its own fixed delay, then spawns the same shell, shell effect
		// and turret-parented flash at the given index.
		yield return new WaitForSeconds(0.2f);
		Instantiate(TankShellPrefab,shellpos[index].transform.position,shellpos[index].transform.rotation);
		Instantiate(TankShellParPrefab,shellpos[index].transform.position,shellpos[index].transform.rotation);  
		GameObject mpar = Instantiate(missilepar,parPos[index].transform.position,parPos[index].transform.rotation);
		mpar.transform.parent = transform;

	}
	IEnumerator art2(int index){
		yield return new WaitForSeconds(0.5f);
		Instantiate(TankShellPrefab,shellpos[index].transform.position,shellpos[index].transform.rotation);
		Instantiate(TankShellParPrefab,shellpos[index].transform.position,shellpos[index].transform.rotation);  
		GameObject mpar = Instantiate(missilepar,parPos[index].transform.position,parPos[index].transform.rotation);
		mpar.transform.parent = transform;
		

	}
	IEnumerator art3(int index){
		yield return new WaitForSeconds(0.3f);
		Instantiate(TankShellPrefab,shellpos[index].transform.position,shellpos[index].transform.rotation);
		Instantiate(TankShellParPrefab,shellpos[index].transform.position,shellpos[index].transform.rotation);  
		GameObject mpar = Instantiate(missilepar,parPos[index].transform.position,parPos[index].transform.rotation);
		mpar.transform.parent = transform;
		

	}
	IEnumerator art4(int index){
		yield return new WaitForSeconds(0.6f);
		Instantiate(TankShellPrefab,shellpos[index].transform.position,shellpos[index].transform.rotation);
		Instantiate(TankShellParPrefab,shellpos[index].transform.position,shellpos[index].transform.rotation);  
		GameObject mpar = Instantiate(missilepar,parPos[index].transform.position,parPos[index].transform.rotation);
		mpar.transform.parent = transform;

	}
	IEnumerator art5(int index){
		yield return new WaitForSeconds(0.7f);
		Instantiate(TankShellPrefab,shellpos[index].transform.position,shellpos[index].transform.rotation);
		Instantiate(TankShellParPrefab,shellpos[index].transform.position,shellpos[index].transform.rotation);  
		GameObject mpar = Instantiate(missilepar,parPos[index].transform.position,parPos[index].transform.rotation);
		mpar.transform.parent = transform;

	}
}
