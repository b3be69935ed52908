/*
 * Draws a fading trail of timed 3D points, smooths a moving target's position, and drives a camera
 * that follows or looks at a target. TrajectoryVisualizer keeps a time window of samples and draws
 * them as GL lines through a DrawArea3D mapping. FollowCamera moves toward its target plus an
 * offset in LateUpdate, then calls FreeCamera's LateUpdate, which applies the optional look-at
 * turn. External callers push the follow goal through BeInfluenced, and force fields replace the
 * smoothing rate, which then drifts back to the value captured in Start.
 */
using System.Collections.Generic;
using UnityEngine;


public class PolarGradientBandInterpolator : Interpolator
{
  public PolarGradientBandInterpolator(float[][] samplePoints) : base(samplePoints)
  {
    this.samples = samplePoints;
  }
}

/// <summary>
/// One trail sample: a position tagged with the time it was recorded.
/// </summary>
public struct TimePoint
{
  public float time;
  public Vector3 point;

  public TimePoint(float time, Vector3 point)
  {
    this.time = time;
    this.point = point;
  }
}

public class TrajectoryVisualizer
{
    private Color color;
    private float length;
    private List<TimePoint> trajectory = new List<TimePoint>();
    private bool dotted;

    public TrajectoryVisualizer(Color color, float length)
    {
        this.color = color;
        this.length = length;
    }

    public void AddPoint(float time, Vector3 point)
    {
        this.trajectory.Add(new TimePoint(time, point));
        // Drops samples older than the window; with length 2 and a new point at time 10, points
        // before time 8 go. Only the front is checked, so this relies on points arriving in time
        // order.
        while (this.trajectory[0].time < time - this.length)
        {
            this.trajectory.RemoveAt(0);
        }
    }

    public void Render()
    {
        if (this.trajectory.Count == 0)
            return;
        DrawArea canvas = new DrawArea3D(Vector3.zero, Vector3.one, Matrix4x4.identity);
        float time = this.trajectory[this.trajectory.Count - 1].time;
        GL.Begin(GL.LINES);
        // Each adjacent pair makes one segment, so a single sample draws nothing.
        for (int index = 0; index < this.trajectory.Count - 1; ++index)
        {
            Color col = this.color;
            // Alpha is 1 minus the squared fraction of the window elapsed; with length 2, a point
            // 1 second older than the newest gets 1 - 0.25 = 0.75, the newest gets 1, and one a
            // full window old gets 0.
            col.a = (time - this.trajectory[index].time) / this.length;
            col.a = 1f - col.a * col.a;
            canvas.DrawLine(this.trajectory[index].point, this.trajectory[index + 1].point, col);
        }
        GL.End();
    }
}

public class DrawArea3D : DrawArea
{
    public Matrix4x4 matrix;

    public DrawArea3D(Vector3 min, Vector3 max, Matrix4x4 matrix)
      : base(min, max)
    {
        this.matrix = matrix;
    }

    public override Vector3 Point(Vector3 p)
    {
        // x and y are normalized to 0..1 across the canvas range while z passes through; e.g.
        // canvas x 0..10 with p.x 5 gives 0.5, which min 0 and max 4 then map to 2 before the
        // matrix is applied.
        Vector3 normalized = new Vector3((p.x - this.canvasMin.x) / (this.canvasMax.x - this.canvasMin.x), (p.y - this.canvasMin.y) / (this.canvasMax.y - this.canvasMin.y), p.z);
        return this.matrix.MultiplyPoint3x4(Vector3.Scale(normalized, this.max - this.min) + this.min);
    }
}

public class SmoothFollower
{
  private Vector3 targetPosition;
  private Vector3 position;
  private Vector3 velocity;
  private float smoothingTime;
  private float prediction;

  public SmoothFollower(float smoothingTime)
  {
    this.targetPosition = Vector3.zero;
    this.position = Vector3.zero;
    this.velocity = Vector3.zero;
    this.smoothingTime = smoothingTime;
    this.prediction = 1f;
  }

  public SmoothFollower(float smoothingTime, float prediction)
  {
    this.targetPosition = Vector3.zero;
    this.position = Vector3.zero;
    this.velocity = Vector3.zero;
    this.smoothingTime = smoothingTime;
    this.prediction = prediction;
  }

  public Vector3 Update(Vector3 targetPositionNew, float deltaTime)
  {
    // Estimates target velocity from the last position, so deltaTime must be nonzero.
    Vector3 targetVelocity = (targetPositionNew - this.targetPosition) / deltaTime;
    this.targetPosition = targetPositionNew;
    // The blend weight is capped at 1; smoothingTime 0.5 with deltaTime 0.1 gives 0.2.
    float blend = Mathf.Min(1f, deltaTime / this.smoothingTime);
    // Velocity eases toward the displacement from the current position to a point ahead of the
    // target, found by adding its velocity times prediction.
    this.velocity = this.velocity * (1f - blend) + (this.targetPosition + targetVelocity * this.prediction - this.position) * blend;
    this.position += this.velocity * deltaTime;
    return this.position;
  }

  /// <summary>
  /// With reset set, the follower snaps to the target with zero velocity, so no stale velocity is
  /// estimated from the old target.
  /// </summary>
  public Vector3 Update(Vector3 targetPositionNew, float deltaTime, bool reset)
  {
    if (reset)
    {
      this.targetPosition = targetPositionNew;
      this.position = targetPositionNew;
      this.velocity = Vector3.zero;
      return this.position;
    }
    return this.Update(targetPositionNew, deltaTime);
  }

  public Vector3 GetPosition()
  {
    return this.position;
  }

  public Vector3 GetVelocity()
  {
    return this.velocity;
  }
}

[System.Serializable]
public class FollowCamera : FreeCamera, IAtractable
{
  public bool follow;
  public Space space;
  public float smooth;
  public Vector3 offSet;
  public Vector3 rotationOffSet;
  public Transform targetToFollow;
  protected Vector3 realOffSet;
  protected Vector3 newPosition;
  protected float originalSmooth;
  protected Vector3 newRotation;
  [HideInInspector]
  public float zoomFactor;

  public virtual void Start()
  {
    base.Start();
    // Starting the goal at the current position keeps the camera from jumping on its first frame.
    this.newPosition = this.position;
    this.newRotation = this.transform.eulerAngles;
    this.originalSmooth = this.smooth;
    this.zoomFactor = 1f;
  }

  public virtual void LateUpdate()
  {
    if (this.follow)
      this.Follow();
    base.LateUpdate();
  }

  protected void Follow()
  {
    // Moves a smooth * deltaTime fraction of the remaining gap each frame.
    this.position += (this.newPosition - this.position) * this.smooth * Time.deltaTime;
    if (!this.lookAt)
      this.rotation = Quaternion.Slerp(this.rotation, Quaternion.Euler(this.newRotation + this.rotationOffSet), this.smooth);
    this.realOffSet = this.offSet * this.zoomFactor;
    // With no follow target, the look-at target is used instead.
    if (!this.targetToFollow)
      this.targetToFollow = this.targetToLook;
    if (this.space == Space.Self)
      this.realOffSet = this.targetToFollow.TransformDirection(this.realOffSet);
    this.newPosition = this.targetToFollow.position + this.realOffSet;
    // Rotation pushes are cleared after each use, so BeInfluenced rotation lasts only until the
    // next Follow.
    this.newRotation = Vector3.zero;
    // After a force field changes smooth, it drifts back toward the Start value by about 10% of
    // the gap per second.
    this.smooth = Mathf.Lerp(this.smooth, this.originalSmooth, 0.1f * Time.deltaTime);
  }

  /// <summary>
  /// Adds to the goal between frames; Follow reads it and then overwrites it with the target
  /// position plus offset.
  /// </summary>
  public void BeInfluenced(float p_forcePower, Vector3 p_forceDirection, Vector3 p_rotationInfluence)
  {
    this.newPosition += p_forcePower * p_forceDirection;
    this.newRotation += p_forcePower * p_rotationInfluence;
  }

  public void ForceFieldEnter(ForceField field)
  {
    this.smooth = field.smooth;
  }

  public void ForceFieldExit(ForceField field)
  {
    this.smooth = field.smooth;
  }
}

public class FreeCamera : MonoBehaviour
{
  public Transform targetToLook;
  public bool lookAt;
  public float lookSmooth;
  /// <summary>
  /// These hide the inherited component accessors and are filled in Start, so subclasses must call
  /// base.Start.
  /// </summary>
  [HideInInspector]
  public Transform transform;
  [HideInInspector]
  public GameObject gameObject;
  [HideInInspector]
  public Camera camera;
  private bool shaking;

  public float farClip
  {
    get
    {
      return this.camera.farClipPlane;
    }
    set
    {
      this.camera.farClipPlane = value;
    }
  }

  /// <summary>
  /// Dolly is the camera's roll, the z Euler angle.
  /// </summary>
  public float dolly
  {
    get
    {
      return this.transform.eulerAngles.z;
    }
    set
    {
      this.transform.eulerAngles = new Vector3(this.transform.eulerAngles.x, this.transform.eulerAngles.y, value);
    }
  }

  public Vector3 position
  {
    get
    {
      return this.transform.position;
    }
    set
    {
      this.transform.position = value;
    }
  }

  public Quaternion rotation
  {
    get
    {
      return this.transform.rotation;
    }
    set
    {
      this.transform.rotation = value;
    }
  }

  public Vector3 localEulerAngles
  {
    get
    {
      return this.transform.localEulerAngles;
    }
    set
    {
      this.transform.localEulerAngles = value;
    }
  }

  public Vector3 eulerAngles
  {
    get
    {
      return this.transform.eulerAngles;
    }
    set
    {
      this.transform.eulerAngles = value;
    }
  }

  public virtual void Start()
  {
    this.gameObject = base.gameObject;
    this.transform = base.transform;
  }

  public virtual void Update()
  {
  }

  public virtual void LateUpdate()
  {
    if (!this.lookAt)
      return;
    // Needs targetToLook to be set whenever lookAt is on.
    this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(this.targetToLook.position - this.transform.position), this.lookSmooth * Time.deltaTime);
  }

  public virtual void Shake(float p_amount, int p_times, float p_position)
  {
    // A shake started while another runs is ignored.
    if (this.shaking)
      return;
    this.StartCoroutine(this.DoShake(p_amount, p_times, p_position));
  }

  public System.Collections.IEnumerator DoShake(float p_amount, int p_times, float p_position)
  {
    int sign = 1;
    this.shaking = true;
    while (p_times > 0)
    {
      // Each step rolls to an alternating side by 30 to 100 percent of the amount, then jitters
      // position along up and right by up to p_position.
      this.dolly = p_amount * sign * Random.Range(0.3f, 1f);
      --p_times;
      sign *= -1;
      this.transform.position += this.transform.up * Random.Range(-1f, 1f) * p_position;
      this.transform.position += this.transform.right * Random.Range(-1f, 1f) * p_position;
      yield return new WaitForSeconds(0.02f);
    }
    this.shaking = false;
  }
}
