/*
 * Pans and zooms an orthographic camera while keeping its view inside a state.x by state.y
 * rectangle around centerPoint. Awake chooses either a touch handler or a mouse handler, and
 * LateUpdate calls it every frame. Dragging with one finger or the middle mouse button moves the
 * camera. A pinch or a right-button drag changes orthographicSize, clamped to state.z..state.w.
 * After every move or scale, Replacement computes the translation that pushes the view back inside
 * the rectangle. lastScale and orgPosition carry state between frames.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CamZoomAndMove2D : MonoBehaviour
{
	public Vector3 centerPoint = Vector3.zero;								// the area within this screen.
	public float zoomSpeed = 2.0f;                                          // camera zoom speed

	/// <summary>
	/// x and y are the width and height of the allowed world area. z and w are the minimum and
	/// maximum orthographic size, which Awake clamps to 1..60 with w no less than z.
	/// </summary>
	public Vector4 state = new Vector4(40,24,6f,12f);						// world/screen scale & min,max scale

	//inner var.
	Camera myCam;
	Transform myTransform;
	
	public bool isZandM = true;										// set whether zoom and move use.
	InputType _InputUpdate;
	Vector3 orgPosition;
	float orgScale;													// Initial scale
	float orgDis;													// Initial distance
	
	float lastScale;												// last time value
	int lastTouchCount;

	// ************ sub  function ************
	#region util function.
	
	Vector3 Replacement()
	{
		Vector3 reValue = Vector3.zero;
		// toP is the camera's offset from centerPoint in camera-local axes. The view's half-height
		// is lastScale and its half-width is lastScale*ratio, so each *_d value is how far one
		// view edge sits past the matching rectangle edge.
		float ratio = (float)Screen.width/Screen.height;
		Vector3 toP = myTransform.InverseTransformPoint(centerPoint)*-1;
		
		float up_d,right_d,left_d,down_d;
		up_d = toP.y + lastScale - state.y/2;
		right_d = toP.x + lastScale * ratio - state.x/2;
		down_d = toP.y - lastScale + state.y/2;
		left_d = toP.x - lastScale * ratio + state.x/2;
		
		// Example: state 40x24, lastScale 12, ratio 16/9 and a centred camera give a half-width of
		// 21.33. That makes right_d 1.33 and left_d -1.33, so the two corrections cancel and a
		// view wider than the area stays centred.
		reValue.x = (right_d>0?-right_d:0) + (left_d<0?-left_d:0);
		reValue.y = (up_d>0?-up_d:0) + (down_d<0?-down_d:0);
		
		return reValue;
	}
	void SetScale(float size)
	{
		//scale
		myCam.orthographicSize = lastScale = Mathf.Clamp(size,state.z,state.w);
		// lastScale must already hold the new size here, because Replacement reads it.
		myTransform.Translate(Replacement());
	}
	
	void SetMove(Vector3 point)
	{
		//move
		myTransform.position += (orgPosition - point);
		myTransform.Translate(Replacement());
	}
	
	void SetPCScale()
	{
		// Horizontal plus vertical mouse motion, scaled by zoomSpeed and the frame time, is added
		// to the current size.
		float d = Input.GetAxis("Mouse X") + Input.GetAxis("Mouse Y");
		SetScale(myCam.orthographicSize + d * zoomSpeed * Time.deltaTime);
	}
	
	#endregion
	
	#region	pc
	void Mouse()
	{
		//PC version.
		if(Input.GetMouseButtonDown(2))
		{
			// Move
			orgPosition =  myCam.ScreenToWorldPoint(Input.mousePosition);
		}
		else if(Input.GetMouseButton(2))
		{
			//Move
			SetMove(myCam.ScreenToWorldPoint(Input.mousePosition));
		}
		else if(Input.GetMouseButton(1))
		{
			// scale
			SetPCScale();
		}
	}
	#endregion
	#region Touch
	// *************************  Touch Move  ******************
	void MoveUpdate()
	{
		Vector3 touchPos = myCam.ScreenToWorldPoint(Input.touches[0].position);
		//Position of one fingers moving.
		if( Input.touches[0].phase == TouchPhase.Began || lastTouchCount!=1)
			orgPosition = touchPos;
		else
		{
			SetMove(touchPos);
		}
		
	}	
	// *************************  Touch Scale  ******************

	void SetOrgScaleInfo(float dis)
	{
		//Distance calculation & save.
		orgScale = lastScale;
		orgDis = dis;
	}
	
	void ScaleUpdate()
	{
		// Calculate the distance between two fingers.
		float _dis = Vector3.Distance(Input.touches[0].position , Input.touches[1].position);
		// The size scales by the ratio of the current finger distance to the starting one. For
		// example, size 10 with fingers going from 100 px to 200 px apart requests size 20, which
		// SetScale then clamps.
		if(Input.touches[1].phase == TouchPhase.Began || lastTouchCount!=2)
			SetOrgScaleInfo(_dis);
		else
			SetScale(orgScale*_dis/orgDis);
	}
	
	void Touch()
	{
		//Touch event(TouchIphone)
		int touchcount = Input.touchCount;
		if(touchcount ==1)
		{
			MoveUpdate();
		}
		else if(touchcount ==2)
		{
			ScaleUpdate();
		}
		// Stored after handling so that the next frame can detect a change in finger count.
		lastTouchCount = touchcount;
	}

	#endregion
	#region awake lateUpdate
	
	bool IsTouchDevice()
	{
		return Application.platform == RuntimePlatform.IPhonePlayer ||
			   Application.platform == RuntimePlatform.Android;
	}
	
	void Awake()
	{
		myCam = camera;
		myTransform = transform;
		SetScale(myCam.orthographicSize);
		myTransform.Translate(Replacement());

		state.z = Mathf.Clamp(state.z,1,60);
		state.w = Mathf.Clamp(state.w,state.z,60);

		if(IsTouchDevice())
			_InputUpdate = Touch;
		else
			_InputUpdate = Mouse;
		// While isZandM is false the component disables itself, and LateUpdate also returns early.
		if(!isZandM)
			enabled = false;
	}
	
	void LateUpdate () 
	{
		// Forced every frame because Replacement and the zoom treat orthographicSize as the view's
		// half-height.
		if(!myCam.orthographic)
			myCam.orthographic = true;
		if(!isZandM)
			return;
		_InputUpdate();
	}
	#endregion
	#region debug
	//debug
	public bool isDebug = true;
	
	/// <summary>
	/// Draws the allowed rectangle, rotated with the camera, around centerPoint. The bottom edge is
	/// red, the left edge green, and a blue line runs along the camera's negative forward axis.
	/// </summary>
	void OnDrawGizmos()
	{
		if(IsTouchDevice())
			return;
		if(!isDebug)
			return;
		camera.orthographic = true;
		Quaternion rotation = transform.rotation;
		Vector3 m_lt,m_rt,m_lb,m_rb;
		m_lt = rotation * new Vector3(-state.x/2,state.y/2,0) + centerPoint;
		m_rt = rotation * new Vector3(state.x/2,state.y/2,0) + centerPoint;
		m_lb = rotation * new Vector3(-state.x/2,-state.y/2,0) + centerPoint;
		m_rb = rotation * new Vector3(state.x/2,-state.y/2,0) + centerPoint;
		Gizmos.DrawLine(m_lt,m_rt);
		Gizmos.DrawLine(m_rt,m_rb);
		Gizmos.color = Color.red;
		Gizmos.DrawLine(m_lb,m_rb);
		Gizmos.color = Color.green;
		Gizmos.DrawLine(m_lt,m_lb);
		Gizmos.color = Color.blue;
		Gizmos.DrawLine(centerPoint,centerPoint + rotation*(Vector3.forward*-5));
	}
	#endregion
}
