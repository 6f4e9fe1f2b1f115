/*
 * Drives an enemy ship each frame: it follows its waypoints once and, while in range of the object
 * tagged MyShip, turns barrel and turret toward that ship and fires shells on timers. Update reads
 * shared flags in GlobalScripts.GlobalInfo to stay idle before the game starts and to hold its
 * firing decision until launch. Other code lowers pd through HealthFunc. When pd reaches zero, the
 * next Update hands the ship to its DestroyShip and AutoDestruct components and disables Float and
 * this script.
 */
using UnityEngine;
public class MoveAiTank : MonoBehaviour
{
 
  /// <summary>
  /// Set from the object tagged MyShip in Start; it is both the aiming target and the reference for
  /// the range check.
  /// </summary>
  private GameObject mytank;
  /// <summary>
  /// A length of 1 selects the single-gun pattern; any other length uses the three-gun pattern,
  /// which reads entries 0 to 2.
  /// </summary>
  public Transform[] carronSP;
  public Transform Carron;
  public Transform Turret;
  public Transform gyroBase;
  public Transform gyro;
  /// <summary>
  /// Seconds since muzzles 0, 1 and 2 last fired; they only advance while Isaitankshell is true.
  /// </summary>
  private float shotTime = 0f;
  private float shotTime1 = 0f;
  private float shotTime2 = 0f;
  private Vector3 realAimPos;
  public GameObject AiTankShootFlame;
  public GameObject AiTankShell;
  public GameObject destroyTank;

  /// <summary>
  /// Cached position of wayPoints[currentIndex], used for steering and the arrival test.
  /// </summary>
  private Vector3 currentWaypoint;
  public Transform[] wayPoints;
  private int currentIndex = 0;
  /// <summary>
  /// Cleared after the last waypoint, after which the ship no longer moves.
  /// </summary>
  private bool Isaitankway = true;
  /// <summary>
  /// Recomputed from distance only while isStartlauch is set; otherwise it keeps its last value.
  /// </summary>
  private bool Isaitankshell = false;

  public GameObject[] smoke;
  public GameObject myHealthbar;
  /// <summary>
  /// Added to the target position when each shell is aimed, so shells point above the ship's
  /// origin.
  /// </summary>
  private Vector3 offset = Vector3.zero;//计算敌人炮弹偏移
  /// <summary>
  /// Zero is the destroyed state tested in Update; TargetRectDisplay sizes its bar from this value.
  /// </summary>
  public float pd = 100f;
  // Use this for initialization
  void Start()
  { 
    mytank = GameObject.FindGameObjectWithTag("MyShip");
    // A ship with no waypoints keeps a zero waypoint and skips movement instead of indexing an
    // empty array.
    if (wayPoints.Length != 0)
    {
      currentWaypoint = wayPoints[currentIndex].position;
    }
    // Both branches draw the same lift of 1.0 to 1.6 units, so the level number does not change
    // the offset.
    if (GlobalScripts.GlobalInfo.levelnumber == 1 || GlobalScripts.GlobalInfo.levelnumber == 2)//普通小怪
    {
      offset = new Vector3(0, Random.Range(1.0f, 1.6f), 0);
    }
    else
    {
      offset = new Vector3(0, Random.Range(1.0f, 1.6f), 0);
    }


  }
  // Update is called once per frame
  void Update()
  {
    float angle = 0f;
    float delta = 0f;
    // Before the game starts the health bar is hidden and nothing else runs this frame.
    if (!GlobalScripts.GlobalInfo.isstart)
    {
      myHealthbar.SetActive(false);
      return;//防止敌船比主船先攻击

    }
    else
    {
      myHealthbar.SetActive(true);
    }
    // Pause only hides the health bar; movement and firing below still run.
    if (GlobalScripts.GlobalInfo.isPause)
    {
      myHealthbar.SetActive(false);
    }
    else
    {
      myHealthbar.SetActive(true);
    }
    if (pd != 0)
    {

      if (GlobalScripts.GlobalInfo.isStartlauch)//防止主船未起航时，敌船已经开始射击
      {
        if (Vector3.Distance(transform.position, mytank.transform.position) < 300)//target distance
        {
          Isaitankshell = true;
        }
        else
        {
          Isaitankshell = false;
        }
      }

      //进入射击状态，否则不进行任何操作
      if (!Isaitankshell && !Isaitankway)
      {
        // With the route finished and no firing state, the ship does nothing.
        return;
      }
      //开始射击
      if (Isaitankshell)
      {




        shotTime += Time.deltaTime;
        shotTime1 += Time.deltaTime;
        shotTime2 += Time.deltaTime;

        //1.模拟主炮转向
        realAimPos = mytank.transform.position;
        //1.1.调整炮筒角度
        Vector3 direct = Vector3.zero;
        //调整炮筒角度时，已知主炮朝向direct，y轴向上，求炮筒相对主炮坐标系的上方向，
        //使经过炮口，沿炮筒方向的射线尽可能通过目标位置
        direct = realAimPos - Turret.position;
        // Angle of the target from turret up, e.g. 90 degrees when it is level with the turret;
        // the barrel's own angle from that axis is measured next.
        angle = Vector3.Angle(Turret.up, direct);
        delta = Vector3.Angle(Turret.up, Carron.forward);
        //set the maximum angle
        angle = Mathf.Clamp(angle, 90f - 10f, 100f);//炮筒限制角度
        // Converted to radians because RotateAroundLocal takes radians.
        delta = (angle - delta) * Mathf.PI / 180f;

        // Caps the barrel at 0.5 radians per second; at 60 fps one frame allows about 0.0083.
        float maxDelta = 0.5f * Time.deltaTime;
        if (Mathf.Abs(delta) > maxDelta)
        {
          delta = Mathf.Sign(delta) * maxDelta;
        }
        Carron.RotateAroundLocal(Vector3.right, delta);

        // The gyro is moved onto the turret's up line to the target's height along it (distance
        // times cosine is that projection), then looks at the target, so gyro.forward gives the
        // direction the turret must yaw toward.
        direct = realAimPos - gyroBase.position;
        angle = Vector3.Angle(Turret.up, direct);
        angle = direct.magnitude * Mathf.Cos(angle * Mathf.PI / 180f);
        direct = Turret.up * angle;
        gyro.position = gyroBase.position + direct;
        gyro.LookAt(realAimPos, Turret.up);

        // Yaw error in radians, capped at 0.3 radians per second.
        angle = Vector3.Angle(Turret.forward, gyro.forward);
        angle = angle * Mathf.PI / 180f;
        delta = 0.3f * Time.deltaTime;
        if (angle > delta)
        {
          angle = delta;
        }
        // Over 90 degrees from Turret.right means the target is to the left, so the turn is
        // negated; exactly 90 gives no turn.
        delta = Vector3.Angle(Turret.right, gyro.forward);
        if (delta != 90f)
        {
          if (delta > 90f)
          {
            angle = -angle;
          }
          Turret.RotateAroundLocal(Vector3.up, angle);
        }

        //发射开炮

        if (carronSP.Length == 1)//小怪一门炮
        {
          // The threshold is redrawn between 6 and 8 seconds every frame, and a shot comes once
          // the timer exceeds that frame's draw.
          if (shotTime > Random.Range(6f, 8f))
          {
            shotTime = 0f;
            Instantiate(AiTankShootFlame, carronSP[0].position, carronSP[0].rotation);
            // The shell starts at the muzzle but is turned to face the player ship plus offset, so
            // its direction does not follow the barrel.
            GameObject aitankshell = Instantiate(AiTankShell, carronSP[0].position, carronSP[0].rotation);
            aitankshell.transform.LookAt(mytank.transform.position + offset);
          }
        }
        else//大怪三门炮
        {

          // The three muzzles use separate 9, 9.5 and 9.3 second timers, so their shots drift
          // apart over time.
          if (shotTime > 9f)
          {
            Instantiate(AiTankShootFlame, carronSP[0].position, carronSP[0].rotation);
            GameObject aitankshell = Instantiate(AiTankShell, carronSP[0].position, carronSP[0].rotation);
            aitankshell.transform.LookAt(mytank.transform.position + offset);
            shotTime = 0f;
          }
          if (shotTime1 > 9.5f)
          {
            Instantiate(AiTankShootFlame, carronSP[1].position, carronSP[1].rotation);
            GameObject aitankshell1 = Instantiate(AiTankShell, carronSP[1].position, carronSP[1].rotation);
            aitankshell1.transform.LookAt(mytank.transform.position + offset);
            shotTime1 = 0f;
          }
          if (shotTime2 > 9.3f)
          {
            Instantiate(AiTankShootFlame, carronSP[2].position, carronSP[2].rotation);
            GameObject aitankshell2 = Instantiate(AiTankShell, carronSP[2].position, carronSP[2].rotation);
            aitankshell2.transform.LookAt(mytank.transform.position + offset);
            shotTime2 = 0f;
          }
        }

  
      }
      //进入移动模式
      if (Isaitankway && wayPoints.Length != 0)
      {

        // Constant 0.3 units per second along the current heading; the code below only turns the
        // ship.
        transform.Translate(transform.forward * Time.deltaTime * 0.3f, Space.World);
        // The waypoint is taken at the ship's own height so steering stays horizontal.
        Vector3 target = new Vector3(currentWaypoint.x, transform.position.y, currentWaypoint.z);
        float headingDelta = Vector3.Angle(transform.forward, (target - transform.position).normalized);
        // Turns at 50 degrees per second only while the heading error exceeds one frame's turn,
        // which keeps it from swinging past the target heading.
        if (headingDelta > Time.deltaTime * 50f)
        {
          // Under 90 degrees from transform.right means the waypoint is on the right.
          if (Vector3.Angle(transform.right, (target - transform.position).normalized) < 90)
          {
            transform.RotateAround(transform.position, transform.up, Time.deltaTime * 50);
          }
          else
          {
            //转弯不要看死
            transform.RotateAround(transform.position, transform.up, -Time.deltaTime * 50);
          }
        }
        // Arrival is a 3D distance under 5 units to the stored waypoint.
        if (Vector3.Distance(transform.position, currentWaypoint) < 5f)
        {

          currentIndex++;
          // The index wraps to 0 but Isaitankway is cleared, so the route runs only once.
          if (currentIndex >= wayPoints.Length)//如果海怪的轨迹走完
          {
            //一次行程完毕
            currentIndex = 0;
            Isaitankway = false;
          }
          else
          {
            currentWaypoint = wayPoints[currentIndex].position;
          }

        }


      }
    }
    else
    {
      // This script disables itself, so this branch runs on a single frame.
      transform.GetComponent<DestroyShip>().enabled = true;
      transform.GetComponent<AutoDestruct>().enabled = true;
      transform.GetComponent<Float>().enabled = false;
      transform.GetComponent<MoveAiTank>().enabled = false;

    }
  }

  /// <summary>
  /// Subtracts damage from pd, which starts at 100. Clamping to 0 makes Update's pd != 0 test start
  /// the destruction. A ship already at 0 takes no more hits, so it is counted off only once.
  /// </summary>
  public void  HealthFunc(float damage)
  {
    if (pd == 0)
      return;

    pd -= damage;


    if (pd <= 0)
    {
      pd = 0;
      GameManager.childcount--;
    }
    // Between 0 and 50 the first two smoke objects are shown, so smoke needs at least two entries.
    if (pd > 0 && pd < 50)
    {
      smoke[0].SetActive(true);
      smoke[1].SetActive(true);
    }
  }

}
