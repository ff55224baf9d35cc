/*
 * Moves the camera this component sits on smoothly from its current pose to a target pose over a
 * set time. Each TransitionTo variant snapshots the current position, rotation and field of view
 * into startCam. It then fills endCam or points at a live camera, resets the timer and raises the
 * transitioning flag, and Update calls UpdateTransition every frame until the time runs out. At
 * the end the pose is snapped to the target; if a camera name was registered, the scene's camera
 * manager is asked to select it.
 */
using UnityEngine;

using DeepThought;

public class CameraMotion : MonoBehaviour, ICameraScript
{
	struct CameraSettings
	{
		public float fov;
		public Quaternion rotation;
		public Vector3 position;
	};

	private bool transitioning = false;
	private float transitionTime;
	private float transitionTimer;
	/// <summary>
	/// Name handed to the camera manager when a transition ends; every TransitionTo clears it, so
	/// SetPostTransitionCamera must be called after starting a transition.
	/// </summary>
	private string postTransitionCamera;
	
	private CameraSettings startCam;
	private CameraSettings endCam;
	
	/// <summary>
	/// When set, the transition heads for this camera's live pose, read fresh each frame, instead
	/// of the fixed endCam.
	/// </summary>
	private Camera movingEndCam = null;
	/// <summary>
	/// False for position-only transitions; rotation is then left untouched both during the move
	/// and at the final snap.
	/// </summary>
	private bool doRotation;

	// Update is called once per frame
	void Update() 
	{
		if( transitioning )
		{
			UpdateTransition();
		}
	}


	/// <summary>
	/// Halts a running transition, leaving the camera at whatever intermediate pose it had reached.
	/// </summary>
	public void SetEnableControl( bool enable )
	{
		transitioning = false;
	}


	public bool IsTransitioning() { return transitioning; }

	public void TransitionToMovingCamera( Camera toCamera, bool positionOnly, float time )
	{
		if( toCamera == null )
		{
			Debug.LogError( "Cannot transition to a null camera!" );
		}
		movingEndCam = toCamera;
		
		doRotation = !positionOnly;
		
		startCam.fov = base.camera.fieldOfView;
		startCam.rotation = transform.rotation;
		startCam.position = transform.position;
		
		transitionTime = time;
		transitionTimer = 0.0f;
		transitioning = true;
		postTransitionCamera = null;
	}

	public void TransitionTo( Camera toCamera, bool positionOnly, float time )
	{
		if( toCamera == null )
		{
			Debug.LogError( "Cannot transition to a null camera!" );
			return;
		}
		movingEndCam = null;
		
		doRotation = !positionOnly;
		
		startCam.fov = base.camera.fieldOfView;
		startCam.rotation = transform.rotation;
		startCam.position = transform.position;
		
		endCam.fov = toCamera.fieldOfView;
		endCam.rotation = toCamera.transform.rotation;
		endCam.position = toCamera.transform.position;
		
		transitionTime = time;
		transitionTimer = 0.0f;
		transitioning = true;
		postTransitionCamera = null;

	}
	
	public void TransitionTo( Vector3 position, Vector3 target, float time )
	{      
		movingEndCam = null;
		doRotation = true;
		
		startCam.fov = base.camera.fieldOfView;
		startCam.rotation = transform.rotation;
		startCam.position = transform.position;
		
		endCam.fov = base.camera.fieldOfView;
		
		// Aims from the destination toward the target, so the camera ends up at position looking
		// at target.
		endCam.rotation = Quaternion.LookRotation((target - position).normalized);
		endCam.position = position;
		
		transitionTime = time;
		transitionTimer = 0.0f;
		transitioning = true;
		postTransitionCamera = null;
	}

	/// <summary>
	/// Position-only move: the start rotation is not captured because doRotation is false, and the
	/// field of view stays as it is.
	/// </summary>
	public void TransitionTo( Vector3 position, float time )
	{
		movingEndCam = null;
		doRotation = false;
		
		startCam.fov = base.camera.fieldOfView;
		startCam.position = transform.position;
		
		endCam.fov = base.camera.fieldOfView;

		endCam.position = position;
		
		transitionTime = time;
		transitionTimer = 0.0f;
		transitioning = true;
		postTransitionCamera = null;
	}
	
	
	public void TransitionBack( float time )
	{
		// swap start and end settings
		CameraSettings temp;
		
		temp.fov = startCam.fov;
		temp.position = startCam.position;
		temp.rotation = startCam.rotation;

		startCam.fov = endCam.fov;
		startCam.position = endCam.position;
		// Rotation is swapped only for rotating transitions, matching what UpdateTransition
		// applies.
		if (doRotation)
			startCam.rotation = endCam.rotation;

		endCam.fov = temp.fov;
		endCam.position = temp.position;
		if (doRotation)
			endCam.rotation = temp.rotation;
		
		// do transition
		transitionTime = time;
		transitionTimer = 0.0f;
		transitioning = true;
	}
	
	public void SetPostTransitionCamera( string name )
	{
		postTransitionCamera = name;
	}
	
	private void UpdateTransition()
	{
		// SmoothStep eases in and out: a quarter of the way through the time gives t = 0.15625,
		// halfway gives 0.5.
		float t = Mathf.SmoothStep( 0.0f, 1.0f, transitionTimer/transitionTime );
		
		if( movingEndCam == null )
		{
			transform.position = Vector3.Lerp( startCam.position, endCam.position, t );
			if (doRotation)
				transform.rotation = Quaternion.Slerp( startCam.rotation, endCam.rotation, t );
			base.camera.fieldOfView = Mathf.Lerp( startCam.fov, endCam.fov, t );
		}
		else
		{
			transform.position = Vector3.Lerp( startCam.position, movingEndCam.transform.position, t );
			if (doRotation)
				transform.rotation = Quaternion.Slerp( startCam.rotation, movingEndCam.transform.rotation, t );
			base.camera.fieldOfView = Mathf.Lerp( startCam.fov, movingEndCam.fieldOfView, t );
		}
		// The timer advances after the pose is applied, so the first frame of a transition always
		// renders t = 0.
		transitionTimer += Time.deltaTime;
		if( transitionTimer > transitionTime )
		{
			// Snap to the exact target, since the last interpolated frame may stop short of t = 1.
			if( movingEndCam == null )
			{
				transform.position = endCam.position;
				if (doRotation)
					transform.rotation = endCam.rotation;
				base.camera.fieldOfView = endCam.fov;
			}
			else			
			{
				transform.position = movingEndCam.transform.position;
				if (doRotation)
					transform.rotation = movingEndCam.transform.rotation;
				base.camera.fieldOfView = movingEndCam.fieldOfView;
			}

			transitioning = false;
		
			// if there is a post transition camera, move to that
			if( postTransitionCamera != null )
			{
				// Looked up through the facade manager only at completion; if the item is not a
				// camera manager, the name is ignored.
				GameItem_CameraManager gameItemCameraManager = FacadeManager.Instance.getItem( "facades.gameSceneFacade" ).Value.GameItem as GameItem_CameraManager;
				
				if( gameItemCameraManager != null )
				{
					gameItemCameraManager.Select( postTransitionCamera );
				}
			}
		}
	}
}
