/*
 * Moves the player ship from TouchController axes, steers an on-screen crosshair with the look
 * axes, and turns barrel and turret toward the point that crosshair's ray picks. The barrel pitch
 * then sets the global Physics.gravity, so shell arcs depend on elevation. OnGUI draws the
 * crosshair at the aimCrossPos that Update maintains. GlobalScripts.GlobalInfo flags pause
 * everything, and cameraTrans or cameraFlag give the look input to the camera or leave the aim
 * untouched.
 */
using UnityEngine;

public class ShipController : MonoBehaviour {
  public GameObject TController;
  /// <summary>
  /// Cached in Start; every input read goes through it.
  /// </summary>
  private TouchController tc;
  public ParticleEmitter forwardWaterPar;
  public ParticleEmitter backwardWaterPar;
  public float parsize = 0.5f;   //Value of the ParticleEmitter size

  #region TiltController(倾角控制器)
  public Transform Turret;
  //调整炮筒角度时，已知主炮朝向direct，y轴向上，求炮筒相对主炮坐标系的上方向，
  //使经过炮口，沿炮筒方向的射线尽可能通过目标位置
  //为了计算角度，以炮口为顶点建立角，一边向上为Carron.forward，另一边为direct
  //炮筒调整到的朝向realUp = gyro.forward
  //计算炮塔角度时，对gyro.forward与direct进行投影，将direct投影到炮筒水平面上为dir，
  //gyro.forward也投影到炮筒水平面上为fwd，炮口的朝向即为fwd，在这里，炮口位置看作炮塔的下端turretCenter
  //此时，将主炮朝向设置为dir所在的方向，达到指向目标


  //炮塔中心在炮筒上的位置
  public Transform turretCenter;
  public Transform Carron;          // set the separate parts of the Tank for rotation animation
  //gyroBase位于turretCenter沿Turret.up方向的a+b/2，gyro至gyroBase的向量为direct投影到Turret.up方向的量
  public Transform gyroBase;         // separate parts 
  public Transform gyro;

  #endregion 

  public GameObject[] smoke;

  private float rotatespeed;          //Input from User
  private Vector3 targetposition;
  private Vector3 currentvelocity = Vector3.zero;
  public float a = 6.9f;
  public float b = 6.7f;
  private bool isdown = false;
  private bool isup = true;
  //瞄准射线
  public Transform CameraParent;
  #region AimInformation(瞄准信息)
  private Vector2 aimCrossPos;    //瞄准镜准星位置
  private Texture aimCross;       //瞄准镜准星
  private Ray aimRay;             //瞄准射线
  private RaycastHit hit;         //瞄准射线碰撞信息，瞄准射线碰撞到物体，计算相应的角度和方向
  private Vector3 realAimPos=Vector3.zero;    //瞄准射线与物体碰撞位置
  #endregion



  /// <summary>
  /// Below 0.5, every smoke object is switched on each frame.
  /// </summary>
  public float myhealthbar = 1f;
  void Start()
  {
    tc = TController.transform.GetComponent<TouchController>();
    #region Loads the aim cross texture
    aimCross = (Texture)Resources.Load("Texture/jo_1");//准星
    // GUI coordinates, with y measured from the top: centred horizontally, a quarter of the way
    // down.
    aimCrossPos = new Vector2(Screen.width / 2f, Screen.height / 4f);
    #endregion
  }
  void Update()
  {
    float angle = 0f;
    float delta = 0f;

    // Pause or not-started skips movement, aiming and gravity updates alike.
    if (GlobalScripts.GlobalInfo.isPause || !GlobalScripts.GlobalInfo.isstart)
    {
      return;
    }
    if (myhealthbar < 0.5f)
    {
      for (int i = 0; i < smoke.Length; i++)
      {
        smoke[i].SetActive(true);
      }
    }
    // Forward moves at 0.6 units per second per unit of input, reverse at 0.4; the matching water
    // particles grow with the input magnitude.
    if (tc.GetAxis("Vertical") > 0)//Forward
    {
      transform.position = transform.position + (transform.forward * tc.GetAxis("Vertical") * Time.deltaTime * 0.6f);
      forwardWaterPar.maxSize = Mathf.Abs(tc.GetAxis("Vertical")) * parsize;
    }
    else
    {
      transform.position = transform.position + (transform.forward * tc.GetAxis("Vertical") * 0.4f * Time.deltaTime);
      backwardWaterPar.maxSize = Mathf.Abs(tc.GetAxis("Vertical")) * parsize;

    }
    // At full input the ship yaws 0.13 radians per second.
    transform.RotateAroundLocal(transform.up, tc.GetAxis("Horizontal") * Time.deltaTime * 0.13f);

    // Look input orbits CameraParent instead, and the rest of the frame, gravity included, is
    // skipped.
    if (GlobalScripts.GlobalInfo.cameraTrans)
    {
      CameraParent.transform.Rotate(0, 10f * Time.deltaTime * tc.GetAxis("Mouse X"), 0);
      return;
    }
    if (!GlobalScripts.GlobalInfo.cameraFlag)
    {
      #region RotateTurretHorizontal(水平转炮塔)
      float px = 0f, py = 0f, dx = 0f, dy = 0f;

      // Five pixels per unit of look input; y is subtracted because GUI y grows downward.
      dx = tc.GetAxis("Mouse X") * 5f;
      dy = tc.GetAxis("Mouse Y") * 5f;
      px = aimCrossPos.x;
      py = aimCrossPos.y;
      px += dx;
      py -= dy;
      px = Mathf.Clamp(px, 20, Screen.width - 20);
      py = Mathf.Clamp(py, 20, Screen.height - 20);
      //防止在视野顶端飞机无法击打到
      if (py > Screen.height / 3.3f)
      {
        // At 1080 pixels high, py never goes past about 327, keeping the crosshair in the upper
        // screen.
        py = Screen.height / 3.3f;
      }
      aimCrossPos = new Vector2(px, py);
      // Flips y back to screen space, where y grows upward, before casting.
      aimRay = Camera.main.ScreenPointToRay(new Vector3(aimCrossPos.x, Screen.height - aimCrossPos.y, 0));
      // Only smallEnemy or bigEnemy hits are aimed at directly; any other hit, or none, aims 130
      // units along the ray.
      if (Physics.Raycast(aimRay, out hit, Mathf.Infinity))
      {
        //对准远处的物体时
        if ((hit.collider.gameObject.tag == "smallEnemy") || (hit.collider.gameObject.tag == "bigEnemy"))
        {
          realAimPos = hit.point;
        }
        else
        {

          realAimPos = aimRay.GetPoint(130f);//射线着目射程,射线击打到的部分的长度

        }

      }
      else
      {
        realAimPos = aimRay.GetPoint(130f);
      }

      Vector3 direct = Vector3.zero;

      direct = realAimPos - turretCenter.position;
      angle = Vector3.Angle(Turret.up, direct);
      delta = Vector3.Angle(Turret.up, Carron.forward);
      //设置炮塔最大限制
      angle = Mathf.Clamp(angle, 90f - 20f, 90f + 20f);
      delta = (angle - delta) * Mathf.PI / 180f;
      //设置最大角度速度
      float maxDelta = 0.3f * Time.deltaTime;
      if (Mathf.Abs(delta) > maxDelta)
      {
        delta = Mathf.Sign(delta) * maxDelta;
      }
      Carron.RotateAroundLocal(Vector3.right, delta);
      #endregion

      #region RotateTurretVertical(炮筒垂直转角度)
      // Same projection as in MoveAiTank: the gyro sits on the turret's up line level with the
      // target and looks at it to give the yaw direction.
      direct = realAimPos - gyroBase.position;
      angle = Vector3.Angle(Turret.up, direct);
      angle = direct.magnitude * Mathf.Cos(angle * Mathf.PI / 180f);
      direct = Turret.up * angle;
      gyro.position = gyroBase.position + direct;
      gyro.LookAt(realAimPos, transform.up);

      angle = Vector3.Angle(Turret.forward, gyro.forward);
      angle = angle * Mathf.PI / 180f;
      delta = 0.3f * Time.deltaTime;
      if (angle > delta)
      {
        angle = delta;
      }
      delta = Vector3.Angle(Turret.right, gyro.forward);
      if (delta != 90f)
      {
        if (delta > 90f)
        {
          angle = -angle;
        }
        Turret.RotateAroundLocal(Vector3.up, angle);
      }
      #endregion
    }

    //重力，根据炮筒角度，进行调整
    if (Carron.localRotation.x > 0)
    {
      // localRotation.x is a quaternion component, not an angle; e.g. 0.1 gives 0.1 × 20 × 57.3 +
      // 43 ≈ 157.6 downward.
      Physics.gravity = new Vector3(0, -(Carron.localRotation.x * 20 * Mathf.Rad2Deg + 43), 0);
    }
    else
    {
      // Negative x weakens gravity below 25, e.g. -0.05 gives 25 - 14.3 ≈ 10.7.
      Physics.gravity = new Vector3(0, -(25 + Carron.localRotation.x * 5 * Mathf.Rad2Deg), 0);
    }

  }
  private void OnGUI()
  {
    // Hidden while the camera takes the look input, while paused or before start.
    if (GlobalScripts.GlobalInfo.cameraTrans || GlobalScripts.GlobalInfo.isPause || !GlobalScripts.GlobalInfo.isstart)
      return;

    // Drawn at 18% of screen width by 9% of height, centred on aimCrossPos.
    GUI.DrawTexture(new Rect(aimCrossPos.x - Screen.width * 0.18f / 2, aimCrossPos.y - Screen.height * 0.09f / 2, Screen.width * 0.18f, Screen.height * 0.09f), aimCross);


  }

}
