/*
 * Moves a top-down camera across its local XZ axes with a one-finger swipe or WASD/arrow keys. A
 * move is refused toward any side where a ray against maskBlockForCamera hits within
 * minDistanceToBlockCam. The target height nowHeightCam changes with a two-finger pinch
 * (ScaleSign) and the mouse wheel and is clamped to minHeightCam..maxHeightCam. Each frame the
 * camera eases toward that height, or toward the ground-relative height from targetHeightCam when
 * useAvtoControlHeight is on. Keyboard speed is scaled by scaleNow, which is derived from the
 * current height.
 */
using UnityEngine;

/// <summary>
/// класс стратегическая камера
/// - свайпы(перемещение по х и у)
/// - плавное изменение высоты за счет зуммирования.
/// - выбираеим область, на которую камера смотрит
/// </summary>

[AddComponentMenu ("Camera-Control/Strategy Cam Control")]
public class CameraControler : MonoBehaviour {

	/// <summary>
	/// Lazy singleton: when nothing is cached, a read finds the component in the scene with
	/// FindObjectOfType.
	/// </summary>
	public static CameraControler i
	{
		get {
			if(thisComponent == null)
			{
				thisComponent = FindObjectOfType<CameraControler>();
			}
			return thisComponent;
		}
		set {
			thisComponent = value;
		}
	}
	static CameraControler thisComponent;

	public LayerMask maskBlockForCamera;

	public bool useAvtoControlHeight = false;

	//fields
	public float moveSpeed          = 0.2f;
	public float rotationSpeed      = 20;
	public float scaleSpeed         = 0.3f;
	/// <summary>
	/// Multiplies the per-frame easing step toward the target height at the end of Update.
	/// </summary>
	public float smoothingSpeed     = 10;   // скорость приближения движения до указаного значения

	public float minHeightCam       = -5;     //if(useAvtoControlHeight == false)      минимальное значение высоты
	public float maxHeightCam       = 18;    //if(useAvtoControlHeight == false)       максимальное значение высоты
	public float nowHeightCam       = 5;      // if(useAvtoControlHeight == false)     целевое значение высоты

	public float minDistanceToBlockCam   = 5;        //minimal distance to maskBlockForCamera
	/// <summary>
	/// Each axis of the touch deltaPosition is clamped to ±this value before it is used.
	/// </summary>
	public float maxDeltaPosition   = 1;        //максимальное значение смещения позиции за одно измерение положения пальца

	//use for scale
	float previewDistanceBeetwenToches = 0;               //for calculate
	float deltaScale = 0;                                        
	
	//use for rotation
	Vector2 vectorToSecondTochPoint;
	Vector2 previewVectorToSecondTochPoint;
	public float deltaAngle = 0;

	/// <summary>
	/// Casts down from 500 units above the camera to find the ground under it. Example: ground y 2,
	/// minHeightCam -5, nowHeightCam 5: a camera at y -4 is below -3 and gets -3; any other camera
	/// gets 7. If the ray hits nothing, hit.point stays at zero and the ground is taken as y 0.
	/// </summary>
	float targetHeightCam
	{
		get 
		{
			RaycastHit hit = new RaycastHit();
			Physics.Raycast(new Ray(){origin = transform.position + new Vector3(0,500,0), direction = Vector3.down}, out hit);

			if(transform.position.y < hit.point.y + minHeightCam){
				return hit.point.y + minHeightCam;
			}

			if(transform.position.y > hit.point.y + nowHeightCam){
				return hit.point.y + nowHeightCam;
			}


			return hit.point.y + nowHeightCam;
		}
	}

	/// <summary>
	/// Casts down from 100 units above the camera. The first hit can be a collider above the
	/// camera, and then the result is negative.
	/// </summary>
	float distanceToGroundDown
	{
		get
		{
			RaycastHit hit = new RaycastHit();
			Physics.Raycast(new Ray(){origin = transform.position + new Vector3(0,100,0), direction = Vector3.down }, out hit);
			return transform.position.y - hit.point.y;
		}
	}

	/// <summary>
	/// Casts up from 100 units below the camera and returns the distance from the camera to the
	/// first hit point.
	/// </summary>
	float distanceToGroundUp
	{
		get
		{
			RaycastHit hit = new RaycastHit();
			Physics.Raycast(new Ray(){origin = transform.position + new Vector3(0,-100,0), direction = Vector3.up }, out hit);
			return Vector3.Distance(transform.position, hit.point);
		}
	}

	/// <summary>
	/// True when any collider lies above the camera; the hit data is discarded.
	/// </summary>
	bool testColliderUp
	{
		get
		{
			RaycastHit hit = new RaycastHit();
			return Physics.Raycast(new Ray(){origin = transform.position, direction = Vector3.up }, out hit);
		}
	}

	/// <summary>
	/// True when any collider lies below the camera.
	/// </summary>
	bool testColliderDown
	{
		get
		{
			RaycastHit hit = new RaycastHit();
			return Physics.Raycast(new Ray(){origin = transform.position, direction = Vector3.down }, out hit);
		}
	}


	/// <summary>
	/// Keyboard speed factor: 0.3 plus DigMetods.CalculateCoefficient of nowHeightCam within the
	/// min/max height range.
	/// </summary>
	float scaleNow
	{
		get
		{
			return 0.3f + DigMetods.CalculateCoefficient(nowHeightCam, minHeightCam, maxHeightCam);
		}
	}

	public void SetAsActive(bool isActive)
	{
		// Disabling the component stops Update, so all camera input and height easing stop with
		// it.
		enabled = isActive;
	}
	
	void OnEnable()
	{
		Debug.Log("управление камерой включено");
	}

	void OnDisable()
	{
		Debug.Log("управление камерой выключено");
	}



	void OnGUI()
	{
	}

	void Update()
	{
		// These rays follow the camera's local axes, and the touch and key block checks below
		// share them.
		Ray fwr = new Ray(transform.position, transform.TransformDirection(Vector3.forward));
		Ray bkr = new Ray(transform.position, transform.TransformDirection(Vector3.back));
		Ray rtr = new Ray(transform.position, transform.TransformDirection(Vector3.right));
		Ray ltr = new Ray(transform.position, transform.TransformDirection(Vector3.left));

		// use touches
		if(Input.touches.Length > 0 && Input.touches[0].phase == TouchPhase.Moved && Input.touches.Length != 2)//произведение горизонтального и вертикального перемещений
		{
			Vector2 delta = Input.touches[0].deltaPosition;
			delta = new Vector2(Mathf.Clamp(delta.x, -maxDeltaPosition, maxDeltaPosition),
			                    Mathf.Clamp(delta.y, -maxDeltaPosition, maxDeltaPosition));

			// Translate applies -delta, so dragging up (delta.y > 0) moves the camera backward;
			// that is why the backward ray is checked for that sign, and likewise left for delta.x
			// > 0.
			if(delta.y > 0 && Physics.Raycast(bkr, minDistanceToBlockCam, maskBlockForCamera.value))
				delta.y = 0;
			else if(delta.y < 0 && Physics.Raycast(fwr, minDistanceToBlockCam, maskBlockForCamera.value))
				delta.y = 0;

			if(delta.x > 0 && Physics.Raycast(ltr, minDistanceToBlockCam, maskBlockForCamera.value))
				delta.x = 0;
			else if(delta.x < 0 && Physics.Raycast(rtr, minDistanceToBlockCam, maskBlockForCamera.value))
				delta.x = 0;

			// Only local x and z change here; height is handled separately at the end of Update.
			transform.Translate(-delta.x * Time.deltaTime  * moveSpeed, 0, -delta.y * Time.deltaTime * moveSpeed);
		}

		if(Input.touches.Length == 2)
		{
			ScaleSign();

			// Spreading the fingers gives a positive deltaScale and lowers the height. Example: 40
			// px wider in a frame with dt 0.02 and scaleSpeed 0.3 lowers it by 0.24.
			nowHeightCam +=  -(deltaScale * Time.deltaTime) * scaleSpeed;
		}

		// use keyboard move
		float speedKeyboatdMove = 10;

		if(Input.GetKey(KeyCode.W) && !Physics.Raycast(fwr, minDistanceToBlockCam, maskBlockForCamera))
			transform.Translate(0, 0, speedKeyboatdMove * Time.deltaTime * scaleNow);

		if(Input.GetKey(KeyCode.S) && !Physics.Raycast(bkr, minDistanceToBlockCam, maskBlockForCamera))
			transform.Translate(0,0, -speedKeyboatdMove * Time.deltaTime * scaleNow);
		
		if(Input.GetKey(KeyCode.A) && !Physics.Raycast(ltr, minDistanceToBlockCam, maskBlockForCamera))
			transform.Translate(-speedKeyboatdMove * Time.deltaTime * scaleNow, 0, 0);
		
		if(Input.GetKey(KeyCode.D) && !Physics.Raycast(rtr, minDistanceToBlockCam, maskBlockForCamera))
			transform.Translate(speedKeyboatdMove * Time.deltaTime * scaleNow, 0, 0);

		if(Input.GetKey (KeyCode.UpArrow) && !Physics.Raycast(fwr, minDistanceToBlockCam, maskBlockForCamera)) 
			transform.Translate(0, 0, speedKeyboatdMove * Time.deltaTime * scaleNow);
		
		if(Input.GetKey (KeyCode.DownArrow) && !Physics.Raycast(bkr, minDistanceToBlockCam, maskBlockForCamera)) 
			transform.Translate(0,0, -speedKeyboatdMove * Time.deltaTime * scaleNow);
		
		if(Input.GetKey (KeyCode.LeftArrow) && !Physics.Raycast(ltr, minDistanceToBlockCam, maskBlockForCamera)) 
			transform.Translate(-speedKeyboatdMove * Time.deltaTime * scaleNow, 0, 0);
		
		if(Input.GetKey (KeyCode.RightArrow) && !Physics.Raycast(rtr, minDistanceToBlockCam, maskBlockForCamera)) 
			transform.Translate(speedKeyboatdMove * Time.deltaTime * scaleNow, 0, 0);

		// use mouse scroll

		nowHeightCam += -Input.GetAxis("Mouse ScrollWheel") * scaleSpeed * 3; // за один оборот увеличиваем высоту на 3

		// Clamped after both the pinch and the wheel have changed it, so neither can push it past
		// the limits.
		nowHeightCam = Mathf.Clamp(nowHeightCam, minHeightCam, maxHeightCam);

		//perform scale and height and positionXZ
		Vector3 positionOffset = Vector3.zero;

		// Each frame the camera moves a tenth of the remaining gap, scaled by deltaTime and
		// smoothingSpeed. Example: a gap of 4 with dt 0.02 and speed 10 moves it 0.08.
		if(useAvtoControlHeight)
			positionOffset = new Vector3(0, (targetHeightCam - transform.position.y) / 10, 0);
		else
			positionOffset = new Vector3(0, (nowHeightCam - transform.position.y) / 10, 0);

		transform.position += positionOffset * Time.deltaTime * smoothingSpeed;
	}

	void ScaleSign()
	{
		if(Input.touches.Length == 2)
		{
			// When the second finger has just touched down, the baseline is reset to the current
			// distance so the first delta is 0 instead of a jump from an old distance.
			if(Input.touches[1].phase == TouchPhase.Began)
				previewDistanceBeetwenToches = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);

			float tempDistance = Vector2.Distance(Input.touches[0].position, Input.touches[1].position);
			deltaScale = tempDistance - previewDistanceBeetwenToches;
			previewDistanceBeetwenToches = tempDistance;
		}
	}

	void CalculateDeltaAngleSign()
	{
		if(Input.touches.Length == 2)
		{
			vectorToSecondTochPoint = Input.touches[1].position - Input.touches[0].position;
			vectorToSecondTochPoint.Normalize();
			// As in ScaleSign, the baseline direction is reset when the second touch begins, so
			// the first deltaAngle is measured from the current direction.
			if(Input.touches[1].phase == TouchPhase.Began)
				previewVectorToSecondTochPoint = vectorToSecondTochPoint;
			
			deltaAngle = DigMetods.AngleDifferenceVectors(previewVectorToSecondTochPoint, vectorToSecondTochPoint);
			previewVectorToSecondTochPoint = vectorToSecondTochPoint;
		}
	}
}
