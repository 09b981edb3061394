/*
 * Orbits the main camera around Center by the TouchMove page, 90 degrees per page, and zooms
 * toward a point while the claw descends and grabs. CatcherControl starts the zoom with
 * CameraEffectStart, and its static state ends it. ZoomRate eases between 0 and 1 in both
 * directions.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
	public Vector3 Center = new Vector3(0f, 2f, 0f);
	public float Distance = 7f;
	public float Height = 3f;

	private float Angle;
	private float AngleVelocity;
	private bool Zoom;
	private Vector3 ZoomPoint;
	private float ZoomRate;
	private float ZoomVelocity;

	void Start()
	{
		TouchMove.SpaceSize = Screen.width;
		TouchMove.PageRange = new Vector2(-1, 1);
		TouchMove.SetMode(TouchMove.MODE.FIXED);
		TouchMove.Reset();
	}

	void Update()
	{
		// Page 0 puts the camera at z = -Distance. Page 1 targets -90 degrees, so sin gives x =
		// -Distance and cos gives z = 0.
		Angle = Mathf.SmoothDamp(Angle, -TouchMove.getPage() * 90f, ref AngleVelocity, 0.2f);
		float a = Angle * Mathf.Deg2Rad;
		Vector3 position = Center + new Vector3(Mathf.Sin(a) * Distance, Height, -Mathf.Cos(a) * Distance);

		if( Zoom )
		{
			CatcherControl.CATCHERSTATE state = CatcherControl.getCatcherState();
			if( state == CatcherControl.CATCHERSTATE.DOWN ||
			    state == CatcherControl.CATCHERSTATE.WAIT ||
			    state == CatcherControl.CATCHERSTATE.GET ||
			    state == CatcherControl.CATCHERSTATE.GETMOTION )
			{
				ZoomRate = Mathf.SmoothDamp(ZoomRate, 1f, ref ZoomVelocity, 0.3f);
			}
			else
			{
				Zoom = false;
				SoundManager.getInstance().PlaySE(SE.SE_ZOOMOUT);
			}
		}
		// This runs on the same frame Zoom is cleared, so the ease back to 0 starts at once.
		if( !Zoom )
		{
			ZoomRate = Mathf.SmoothDamp(ZoomRate, 0f, ref ZoomVelocity, 0.3f);
		}

		// At full zoom the camera sits halfway to ZoomPoint and looks straight at it.
		transform.position = position + (ZoomPoint - position) * (0.5f * ZoomRate);
		transform.LookAt(Center + (ZoomPoint - Center) * ZoomRate);
	}

	public void CameraEffectStart(Vector3 pos)
	{
		SoundManager.getInstance().PlaySE(SE.SE_ZOOMIN);
		ZoomPoint = pos;
		Zoom = true;
	}
}
