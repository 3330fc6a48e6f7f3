using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the hero from a PStatus state machine: gravity and movement in FixedUpdate, sprite and
/// trail in Update, state changes in collision, trigger and tap handlers.
/// </summary>
public class Player : MonoBehaviour, ITargetable{

	
	public delegate void Hitted();
	/// <summary>
	/// Static, so subscribers hear every hit that KillP accepts, whichever Player raised it.
	/// </summary>
	public static event Hitted OnHitted;

	private GameObject[] 	planets;
	private ConstantForce 	gravityForceComponent;
	protected Transform 	inPlanetPosition;
	protected Planet 		inPlanetScript;
	private Transform 		spriteAnimationTrans;
	private Animator 		animator;
	private TrailRenderer 	trail;
	private GameObject 		halo;
	private bool 			inmune;

	protected PStatus 	status 			= PStatus.STATIC;
	private PStatus 	previousStatus 	= PStatus.STATIC;
	protected bool 		isInMasive;
	private bool 		initJump;

	private Planet.Direction direction;

	private int jumpCount;

	private bool transfer; //cuando realiza una transferencia de un planeta a otro

	private bool perdidoEnEspacio;

	/// <summary>
	/// Seconds in space before perdidoEnEspacio turns on. After that ApplyGravity skips the
	/// per-planet sum and only the closest planet pulls, at four times strength.
	/// </summary>
	private float timePerdidoEnEspacio = 3; 

	#region START

	protected void Start(){

		TouchEventManager.OnClick += PlayerOnClick;

		//Find all Planets on game
		planets = GameObject.FindGameObjectsWithTag(Tag.PLANET);
		//find component that controls gravity force
		gravityForceComponent = GetComponent<ConstantForce>();

		spriteAnimationTrans 	= transform.Find("PlayerAnimation");
		animator 				= spriteAnimationTrans.GetComponent<Animator>();
		trail					= transform.GetComponent<TrailRenderer>();

		halo 					= transform.Find("Halo").gameObject;
		halo.SetActive(false);

		spriteAnimationTrans.GetComponent <SpriteRenderer> ().enabled = false;
		if (!GameUtils.IsBossLevel) {
			StartCoroutine ("StartPlayer");
		}
	}

	public void ForceStartPlayer(){
		StartCoroutine ("StartPlayer");
	}
	
	IEnumerator StartPlayer() {
		yield return new WaitForSeconds (2f); 
		GameUtils.SoundScript.Play (Sound.Clips.DISCOVER);
		yield return new WaitForSeconds (0.4f); 
		status = PStatus.START;
		yield return new WaitForSeconds (.1f);
		spriteAnimationTrans.GetComponent <SpriteRenderer> ().enabled = true;
		SetPlanet (Extensions.GetClosestPlanet (transform));
		inPlanetScript.BroadcastMessage ("PlayerInAtm", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds (3f);
		status = PStatus.PLANET;
		GameUtils.PlayerHudScript.StartTimeCount ();
		isInMasive = inPlanetScript.isMasive;
	}

	#endregion

	#region PHYSIC

	//Simulacion de gravedad, con la suma de todas las fuerzas de gravedad de cada planeta en una sola
	//así el movimiento de unity es más natural
	void FixedUpdate () {
		if (status.IsStatic ()) {  // Bloqueo el personaje si está muerto
			return;
		}
		if (status.IsAffectedByAtmFriction ()) {
			// Drag grows with speed and points against the velocity, so fast movement inside an
			// atmosphere slows the most.
			Vector3 airPush = -GetComponent<Rigidbody> ().velocity * Time.deltaTime * Constants.ATM_FRICTION_COEF;
			GetComponent<Rigidbody> ().AddForce (airPush, ForceMode.Acceleration);
			if (Config.DEBUG) {
				Debug.DrawRay (transform.position, airPush, Color.red); 
			}
	       

		}

		// Applying gravity
		ApplyGravity ();

		/* Applying player movement force
         * checking max velocity
         */
		if (status.IsAffectedByMovementForce (isInMasive)) {
			if (GetComponent<Rigidbody> ().velocity.magnitude < Constants.GetMaxVelocityAcelerate (isInMasive)) {
				Vector3 playerPush = MovementVector () * Time.deltaTime * Constants.GetMovementForce (isInMasive);
				// Extra push at low speed: below 3 the push is ×2.5, from 3 up to 10 it is ×1.5,
				// and from 10 it is unchanged.
				if (GetComponent<Rigidbody> ().velocity.magnitude < 3) { //Play aceleracion
					playerPush *= 2.5f;
				} else if (GetComponent<Rigidbody> ().velocity.magnitude < 10) {
					playerPush *= 1.5f;
				}

				GetComponent<Rigidbody> ().AddForce (playerPush, ForceMode.Acceleration);
				if (Config.DEBUG) {
					Debug.DrawRay (transform.position, playerPush, Color.green);
				}
			}
			
		}

		float maxVelocity = Constants.GetMaxVelocity (status, isInMasive);
		// Skipped while kinematic, where setting velocity has no meaning.
		if (GetComponent<Rigidbody> ().velocity.magnitude > maxVelocity && !GetComponent<Rigidbody> ().isKinematic) {
			GetComponent<Rigidbody> ().velocity = GetComponent<Rigidbody> ().velocity.normalized * maxVelocity;
		}

		CheckPlatform();
	}

	//standar gravity
	void ApplyGravity() {

        Vector3 totalGForce = Vector3.zero;
        bool overOneSmallPlanet = false;
        // Each planet within MAX_DISTANCE_GRAVITY adds an inverse-square pull on the scaled
        // distance, so doubling the distance quarters its share. The planets array is filled once
        // in Start, so destroyed planets stay as null entries and are skipped.
        if (status.IsInSpace() && !perdidoEnEspacio) // In space
        {
            foreach (GameObject planet in planets)
            {
                if (planet == null) // Planetcito chupado recientemente, esperemos a que la BDD update other planets
                    continue;

                // Get the distance between the player and the planet
                Vector3 distance = planet.transform.position - transform.position;
                if (distance.magnitude > Constants.MAX_DISTANCE_GRAVITY)
                {
                    continue;
                }

                // Calculate gravitational force acting on the player
                Vector3 gForce = distance.normalized * Time.deltaTime
                                 * (Constants.GRAVITY_FORCE / Mathf.Pow(distance.magnitude * Constants.DISTANCE_MULTIPLIER, 2));
                // Append force into total force of this frame
                totalGForce += gForce;
                overOneSmallPlanet = true;
                if (Config.DEBUG)
                {
                    Debug.DrawRay(transform.position, gForce, Color.grey);
                }

            }
        }
        else if (!status.IsInSpace())
        {
            totalGForce = (GetInPlanetPosition() - transform.position).normalized
                            * Constants.GRAVITY_FORCE_PLANET * Time.deltaTime;
			

            // Marked true so the closest-planet fallback below is not added on top of the pull
            // toward the current planet.
            overOneSmallPlanet = true; // para asegurar que entre en el planeta
        }

        // Reached when lost in space, or in space with no planet in range. The closest planet's
        // pull is multiplied by 4 to bring the hero back.
        if (!overOneSmallPlanet) // añadimos fuerza de gravedad del planeta mas cercano 
        {
            Vector3 distance = GetClosestPlanetPosition() - transform.position;
            Vector3 gForce = distance.normalized * Time.deltaTime
                             * (Constants.GRAVITY_FORCE / Mathf.Pow(distance.magnitude * Constants.DISTANCE_MULTIPLIER, 2));
            totalGForce += gForce * 4;
         
        }
		// ConstantForce keeps applying this force every step until it is replaced, so it must be
		// rewritten on every FixedUpdate.
		gravityForceComponent.force = totalGForce;

		// DEBUG - Print the gravitational vector on the player
		if (Config.DEBUG) {
			Debug.DrawRay(transform.position, totalGForce, Color.blue);
		}
		
	}


#endregion

	
	#region GAME UPDATE
	
	void Update(){
		// previousStatus is only kept current while detailed logging is on.
		if (Config.LOG && Config.LOG_DETAIL && !status.Equals (previousStatus)) {
			Debug.Log ("Status: " + status);
			previousStatus = status;
		}
		UpdatePlayerSprite (); //Rotacion/Escala x del modelo alado del player
	}

	private void CheckPlatform(){

		
		if (status.IsInSpace ()||!isInMasive)
			return;
		
		// Two rays go out: one straight down, one tilted down by a fifth of the movement vector,
		// so a platform just ahead is found before the hero reaches it.
		CheckPlatformRaycast (-Normal ());
		CheckPlatformRaycast (-Normal () + MovementVector () / 5);
		
		
		
	}
	
	private void CheckPlatformRaycast(Vector3 raycastDirection){

		RaycastHit hit;
		// Layer 11 only, up to 2 units.
		if (Physics.Raycast (transform.position, raycastDirection, out hit, 2f, 1 << 11) &&
		    GameUtils.IsOverInPlanetBCollider (transform, hit.transform, GetInPlanetPosition (), 0)) {

			Platform pfScript = hit.transform.GetComponent<Platform> ();
			// The collider is turned on once and never turned off here.
			if (pfScript != null && !pfScript.IsColliderActive ()) {
				pfScript.SetCollider ();

			}
		}

	}
	#endregion
	
	#region UPDATE
	
	//When Touch the screen (except gui elements)
	private void PlayerOnClick() {
		
		
		switch (status) {
		//cuando el player está en IN_PLANET o ROLL
		case PStatus.PLANET:
		case PStatus.ROLL:
			// initJump stays true for 0.2 s, which keeps CollisionWithPlatform and OnCollisionExit
			// from overriding the JUMP status just after takeoff.
			StartCoroutine(InitJump());

			Vector3 normal = Normal();
			GetComponent<Rigidbody>().AddForce(normal * Constants.GetJumpForce (isInMasive), ForceMode.Impulse);
			status = PStatus.JUMP;
			jumpCount = 0;
			// Hold boosts start 0.2 s after the tap and repeat every 0.05 s while status stays
			// JUMP.
			InvokeRepeating ("HoldJump", 0.2f, 0.05f);

			break;

		case PStatus.JUMP:
			Vector3 normalJ = Normal();
			if (isInMasive) {
				// The double jump replaces the velocity instead of adding to it, aimed along the
				// normal bent by half the movement vector.
				Vector3 inputD = Normal() + GameUtils.PlayerScript.MovementVector() / 2;
				GetComponent<Rigidbody>().velocity = inputD.normalized * Constants.DOUBLE_JUMP_FIX_VELOCITY;
				status = PStatus.DOUBLE_JUMP;
			}else{
				GetComponent<Rigidbody>().AddForce(normalJ.normalized * Constants.GetFlyForce (isInMasive), ForceMode.Impulse);
				status = PStatus.ATMOSPHERE;
			}
			break;

		case PStatus.SPACE:
			break;

		}
		
		
	}
	
	#endregion


	void Shoot(){
		GameObject plasmaRay = (GameObject)Instantiate (Resources.Load ("PlasmaRay"), transform.position + GetComponent<Rigidbody> ().velocity.normalized * 2, Quaternion.identity);
		plasmaRay.GetComponent<Rigidbody> ().velocity = GetComponent<Rigidbody> ().velocity;
		plasmaRay.GetComponent<Rigidbody> ().AddForce (GetComponent<Rigidbody> ().velocity.normalized * 18, ForceMode.Impulse);
	}

	private void UpdatePlayerSprite()
	{
		// si las animaciones difieren se actualizan
		if (!animator.GetInteger ("animation").Equals (status.GetAnimation ())) {
			animator.SetInteger ("animation", status.GetAnimation ());
			//si el satelite está rotando sin atmosfera se descativa el collider
			if (status.IsStatic () || status.GetAnimation () == 2 || status.GetAnimation () == 1 || 
				(inPlanetScript != null && inPlanetScript.isMasive)) {
				spriteAnimationTrans.GetComponent <SphereCollider> ().enabled = false;
			} else {
				spriteAnimationTrans.GetComponent <SphereCollider> ().enabled = true;
			}
		}

		switch (status) {
		// planet status -> transform in 2D
		case PStatus.PLANET:
			spriteAnimationTrans.rotation = GameUtils.RotationOverPlanet (GetInPlanetPosition(), transform.position);
			DeactivateTrail ();
			break;
			//space or jump status -> Player gravity simulation
		case PStatus.JUMP:
			break;	
		case PStatus.DOUBLE_JUMP:
			break;
		case PStatus.ATMOSPHERE:
			ActivateTrail();
			break;
		case PStatus.SPACE:
			spriteAnimationTrans.rotation = Quaternion.FromToRotation(Vector3.up, GetComponent<Rigidbody> ().velocity);
			ActivateTrail();
			break;
		case PStatus.BAILE:
			spriteAnimationTrans.rotation = GameUtils.RotationOverPlanet (GetInPlanetPosition(), transform.position);
			DeactivateTrail ();
			break;
		case PStatus.MUERTE:
			spriteAnimationTrans.rotation = GameUtils.RotationOverPlanet (GetInPlanetPosition(), transform.position);
			DeactivateTrail ();
			break;
		}
		
		// flip asset		
		if (direction.Equals (Planet.Direction.RIGHT)) {
			float y = spriteAnimationTrans.localScale.y; 
			spriteAnimationTrans.localScale = new Vector3(y, y, y);
		}else if(direction.Equals (Planet.Direction.LEFT)) {
			float y = spriteAnimationTrans.localScale.y; 
			spriteAnimationTrans.localScale = new Vector3(-y, y, y);
		} else if (GetComponent<Rigidbody>().angularVelocity.z < 0) {
			float y = spriteAnimationTrans.localScale.y; 
			spriteAnimationTrans.localScale = new Vector3(y, y, y);
		} else {
			float y = spriteAnimationTrans.localScale.y; 
			spriteAnimationTrans.localScale = new Vector3(-y, y, y);
		}
	}
	#region PLANET COLLISION
	protected virtual void OnCollisionEnter(Collision collision) 
	{
		if (status.IsStatic ()) { //player is dead
			return;
		}

		if (status.Equals(PStatus.HIT)) { //Player is taking hit
			return;
		}
		
		// A planet contact counts only when the status check says the hero is not already over the
		// surface.
		if (collision.HasTag (Tag.PLANET, Tag.PLANETOID) && !status.IsOverPlanetSurface (collision, inPlanetPosition)) { //Collision with a planet
			CollisionWithPlanet(collision);

		}else if (collision.HasTag (Tag.PLATFORM)) { //Collision with platform
			CollisionWithPlatform ();
		} else if (collision.HasTag (Tag.ASTEROID)) {
			if(collision.gameObject.GetComponent <Asteroid> ().isInAtm()){
				collision.gameObject.SendMessage("Kill");
				if(status.IsVulnerable()){
					KillP();
				}
			}
		} else if (collision.HasTag (Tag.MINE)) {
			KillP();
		}

	}

	private void CollisionWithPlanet(Collision collision){
		SetPlanet(collision.transform);
		// Landing from a jump rolls for only 0.05 s. In a massive planet the speed is also reset
		// along the walking direction.
		if (status.IsJumping()) { //Cuando venimos de un salto fuerte, avanzado, dependiendo de la dirección, no nos volvemos a pegar
			if (isInMasive) {
				GetComponent<Rigidbody> ().velocity = MovementVector () * Constants.FIX_VELOCITY_RECOVER_AFTER_JUMP;
			}
			Roll(0.05f);
		} else {
			Roll(0.3f);
			EndPerdidoEnEspacio();
		}
		if(collision.transform.HasParentTag(Tag.PLANET_CONTAINER)){
			collision.transform.parent.gameObject.BroadcastMessage ("PlayerLandedInPlanet", GetComponent<Rigidbody>().angularVelocity.z, SendMessageOptions.DontRequireReceiver);
		}else{
			collision.gameObject.BroadcastMessage ("PlayerLandedInPlanet", GetComponent<Rigidbody>().angularVelocity.z, SendMessageOptions.DontRequireReceiver);
		}
		// Stopping by name works because CheckFalling is always started by name.
		StopCoroutine ("CheckFalling");


	}

	private void CollisionWithPlatform(){
		// setting up planet values in situations like jump done into an asteroid that launches player    
		if (!isInMasive) {
			isInMasive = inPlanetScript.isMasive;
			direction = inPlanetScript.direction;

			GameUtils.CameraMScript.SetCameraMode(isInMasive, inPlanetScript.cameraMode);
		}
		// si no inicia el jump se pone a planet
		if (!initJump&&!status.IsInTransition()) {
			if (status.Equals(PStatus.ATMOSPHERE)) {
				Roll(0.2f);
			} else {
				status = PStatus.PLANET;
				GetComponent<Rigidbody> ().velocity = MovementVector () * Constants.FIX_VELOCITY_RECOVER_AFTER_JUMP;
			}
		}
		StopCoroutine ("CheckFalling");
	}

	
	/// <summary>
	/// Ignored during the 0.1 s of a transfer, so contacts from leaving the old planet cause no
	/// landing.
	/// </summary>
	private void Roll(float time){
		if (transfer)
			return;
		GameUtils.SoundScript.Play (Sound.Clips.LAND);
		status = PStatus.ROLL;
		// Pending timers are cleared first, so only the latest roll ends it.
		CancelInvoke ("Land");
		CancelInvoke ("Recover");
		
		if (isInMasive) {
			Invoke ("Recover", time);
			
		} else {
			Invoke ("Land", time);
		}
		
		
	}
	
	private void Land(){ //player landed in free planet, with rot and magnitude
		if (isInMasive) {
			if (GetComponent<Rigidbody>().angularVelocity.z < 0) {
				direction = Planet.Direction.RIGHT;
				
			} else {
				direction = Planet.Direction.LEFT;
			}
		} else {
			
			direction = Planet.Direction.FREE;
			
		}
		
		Recover();
	}
	
	/// <summary>
	/// Changes ROLL back to PLANET only. A hit or jump that happened while the timer ran is kept.
	/// </summary>
	private void Recover(){
		//Avoiding repeated locomotion if player is taking hit
		//Si no llamaba antes Roll, con salto simple, despues de velocity traza una parabola, invierte dir y te pega de nuevo.
		if (status.Equals(PStatus.ROLL)) {
			status = PStatus.PLANET;
		}
	}
	#endregion
	
	#region PLANET EXIT
	private void OnCollisionExit(Collision collision) 
	{
		if (status.IsStatic ()) { //player is dead
			return;
		}
		
		if (collision.HasTag (Tag.PLANET)) {
			// Losing the planet contact without jumping or being hit counts as falling, so status
			// becomes DOUBLE_JUMP.
			if (!status.Equals (PStatus.JUMP) && !status.Equals (PStatus.HIT) && !IsInitJump()) {
				status 				= PStatus.DOUBLE_JUMP;			
			}
		} else if (collision.HasTag (Tag.PLATFORM)) {
			StartCoroutine ("CheckFalling");
		}
	}
	#endregion
	
	#region ATM
	//the player "touches" the atmosphere (Trigger)
	void OnTriggerEnter(Collider other) {
		if (status.IsStatic ()) { //player is dead
			return;
		}

		if (other.HasTag (Tag.ATMOS) && status.IsFlying () && !transfer) { //Colision con la atmosfera y no estoy transfiriendome
			// Set new planet parent and position
			SetPlanet(other.transform.parent);
			status = PStatus.ATMOSPHERE;

			//The player is ready to be affected by friction. NOW! BWAHAHAHAHAHAHAHAHHAHAAHAAHHAAHAHAAHA
			if (inPlanetScript != null) { //Only if the planet has a Planet script we take its settings
				isInMasive = inPlanetScript.isMasive;
				direction = inPlanetScript.direction;
		
				GameUtils.CameraMScript.SetCameraMode(isInMasive, inPlanetScript.cameraMode);
				
				if (isInMasive) {
                    GameUtils.SoundScript.Play(Sound.Clips.ATMOSPHERE);
					other.transform.parent.gameObject.BroadcastMessage("PlayerInAtm", SendMessageOptions.DontRequireReceiver);
				}
			}
		}

	}
	
	// Player ha salido de la atmosfera de un planeta
	void OnTriggerExit(Collider other) {
		if (status.IsStatic ()) { //player is dead
			return;
		}

		// Exiting our own atmosphere while walking a massive planet, or during a transfer, is
		// ignored.
		if (other.HasTag (Tag.ATMOS) && inPlanetPosition.Equals(other.transform.parent)){
			if(status.IsInPlanet() && isInMasive || transfer){
				if(Config.LOG)Debug.Log("Avoid ignore collision shit!!!!!!!!!!!!!!!!!!!!!!!!");
				return;
			}
		}

		if (other.HasTag (Tag.ATMOS) && inPlanetPosition.Equals(other.transform.parent)){ //Y el colisionador corresponde al mismo planeta del que somos hijos
			if(!status.IsInPlanet() || !isInMasive){
				if (!transfer) {
					status = PStatus.SPACE;
					InitPerdidoEnEspacio ();
					if (isInMasive) {
						isInMasive = false;
						GameUtils.CameraMScript.SetCameraMode (isInMasive, inPlanetScript.cameraMode);
					}
					// Unparented so the hero stops moving with the planet it left.
					transform.parent = null;
				} else {
					return;
				}
			}else{ //transferencia mal realizada
				return;
			}
			
		}
	}

	#endregion
	
	
	
	
	
	#region ONLY GET/SET FOR SCENE
	
	public virtual Vector3 GetTarget(){
		// In rotate camera mode the target sits ahead of the planet centre. For example, with 18
		// world units it is 10 units out along the normal, plus 4 units along the movement
		// direction.
		if (isInMasive&&inPlanetScript.cameraMode.Equals(CameraMovement.Mode.ROTATE)) {

			return GetInPlanetPosition() + Normal ()
				* inPlanetPosition.GetWorldUnits () / 1.8f
				+ MovementVector () * 4;
		}else if(status.IsInSpace () || status.IsStatic ()) {
			return transform.position;
		} else {
			return GetInPlanetPosition();
		}

	}

	public Vector3? GetPlanet() {
		 if(status.IsInSpace()|| inPlanetPosition == null ) {
			return null;
		} else {
			return GetInPlanetPosition();
		}
	}

	public Transform GetPlanetT() {
		if(status.IsInSpace()|| inPlanetPosition == null ) {
			return null;
		} else {
			return inPlanetPosition;
		}
	}

	void HoldJump(){
		if (!status.Equals (PStatus.JUMP)) {
			this.CancelInvoke ("HoldJump");
			return;
		}
		if (Input.touchCount > 0) {
			Vector3 normal = Normal();
			GetComponent<Rigidbody>().AddForce(normal.normalized* Constants.JUMP_HOLD_FORCE, ForceMode.Acceleration);
			jumpCount ++;
			// In a massive planet the hold stops after four boosts.
			if (isInMasive && jumpCount > 3) {
				// acaba andando por encima del planeta más de la cuenta
				this.CancelInvoke ("HoldJump");
			}
		}
	}
	
	public bool IsInSpace(){
		return status.IsInSpace ();
	}

	public bool IsInPlanet(){
		return (inPlanetPosition!=null)&&status.IsInPlanet ();
	}
	
#endregion
	
	public void KillP(){ 
		// Only a hero in a massive planet goes through the HIT recovery.
		KillP (isInMasive); //por secuencia define player in space
	}


	public void KillP(bool hitRecoverProcess){
		// A hero that is immune gets no event, no blink and no recovery.
		if (inmune)
			return;
		if (OnHitted != null){
			OnHitted();
		}

		// Blink keeps the hero immune for 0.3+0.2+0.2+5×0.4 = 2.7 s.
		StartCoroutine (Blink());

		if (hitRecoverProcess) {
			StartCoroutine (HitRecoverProcessC(0.5f));
		}
	}

	public void HitRecoverProcess(){
		StartCoroutine (HitRecoverProcessC (0.4f));
	}

	public void HitRecoverProcess(float time){
		StartCoroutine (HitRecoverProcessC (time));
	}

	public void Muerte(){
		StartCoroutine (MuerteC());
	}

	private IEnumerator MuerteC(){
		VisualUtils.HidePause ();
		Config.TimeNormal ();
		status = PStatus.MUERTE;
		GetComponent<Rigidbody>().isKinematic = true;
        GameUtils.SoundScript.Play(Sound.Clips.MUERTE);
		yield return new WaitForSeconds(1.5f);
		GameObject casco = (GameObject)Instantiate(Resources.Load("Casco"), transform.position, GameUtils.RotationOverPlanet(GetInPlanetPosition(), transform.position));
		GameObject alma = (GameObject)Instantiate(Resources.Load("HemeraAlma"), transform.position, GameUtils.RotationOverPlanet(GetInPlanetPosition(), transform.position));
		iTween.MoveTo(alma, iTween.Hash(
			"position", transform.position + Normal () * 50,
			"time", 15f,
			"easetype", iTween.EaseType.linear,
			"delay",    .1f));
		if (spriteAnimationTrans.localScale.x < 0) {
			float y = casco.transform.localScale.y; 
			casco.transform.localScale = new Vector3(-y, y, y);
		}
		
		GameUtils.CameraMScript.SetTarget (casco);
		AdUtils.JUST_DIED = true;
		AdUtils.showInterstitialStatic ();
		// The camera is moved to the helmet before the hero is destroyed.
		Destroy (gameObject);
	}


	private IEnumerator Blink (){
		//sprite render to change color
		if (spriteAnimationTrans == null)
			yield break;

		SpriteRenderer renderer = spriteAnimationTrans.GetComponent<SpriteRenderer>();
		inmune 					= true;
		Color hitColor 			= new Color (1, 0.5f, 0.5f, 0.1f);
		renderer.color 			= hitColor;
		yield return new WaitForSeconds (.3f);
		renderer.color 			= Color.white;
		yield return new WaitForSeconds (.2f);
		renderer.color 			= hitColor;
		yield return new WaitForSeconds (.2f);
		renderer.color 			= Color.white;
		int numIterations 		= 5;
		for (int i = 0; i < numIterations; i++){
			yield return new WaitForSeconds (.2f);
			renderer.color 			= hitColor;
			yield return new WaitForSeconds (.2f);
			renderer.color 			= Color.white;
		}
		inmune 					= false;
	}

	public void InmuneInExtraLife(){
		StartCoroutine (InmuneInExtraLifeC());
	}

	IEnumerator InmuneInExtraLifeC(){
		inmune = true;
		yield return new WaitForSeconds (7);
		inmune = false;
	}

	IEnumerator HitRecoverProcessC(float recoverTime){
		//recover time
		if (status.IsStatic ())
			yield break;

		status = PStatus.HIT;
		yield return new WaitForSeconds (recoverTime);
		// If the status changed during the wait, that newer state is kept.
		if (!status.Equals (PStatus.HIT))
			yield break;

		status = PStatus.ROLL;
		CancelInvoke ("Recover");
		Invoke ("Recover", 0.15f);
	}

	IEnumerator InitJump(){
        GameUtils.SoundScript.Play(Sound.Clips.JUMP);
		initJump = true;
		yield return new WaitForSeconds (0.2f);
		initJump = false;
	}

	private void DeactivateTrail(){
		if (trail.time != Constants.TRAIL_MIN) {
			halo.SetActive(false);
			// Eases a share of the gap each frame. At 60 fps 4×deltaTime ≈ 0.067, so about 6.7% of
			// the remaining distance closes per frame.
			trail.time = Mathf.Lerp(trail.time, Constants.TRAIL_MIN, 4 * Time.deltaTime);
		}
	}

	private void ActivateTrail(){
		if (trail.time != Constants.TRAIL_MAX) {
			trail.time = Mathf.Lerp(trail.time, Constants.TRAIL_MAX, 4 * Time.deltaTime);
		}
	}

	public void Transfer(){
		// StartCoroutine runs up to the first yield at once, so transfer is already true when the
		// collider deactivation causes exit callbacks.
		StartCoroutine (TransferCoroutine());
		if (inPlanetPosition != null) {
			inPlanetPosition.BroadcastMessage ("DeactivateCollider", SendMessageOptions.DontRequireReceiver);
		}
		status = PStatus.SPACE;
		RenewPerdidoEnEspacio ();
	}
	
	IEnumerator TransferCoroutine(){
		transfer = true;
		yield return new WaitForSeconds (0.1f);
		transfer = false;
	}

	
	public void JumpFree(float freeTime){
		StartCoroutine (JumpFreeCoroutine(freeTime));
	}
	
	IEnumerator JumpFreeCoroutine(float freeTime){
		initJump = true;
		status = PStatus.JUMP;
		yield return new WaitForSeconds (freeTime);
		initJump = false;
	}

	public void Catacroquer(){
		transform.parent = null;
		status = PStatus.SPACE;
		KillP();
	}
	
	public void Teleport(){
		transform.parent = null;
		status = PStatus.SPACE;
	}

	/// <summary>
	/// The event is static, so without this it would keep calling a disabled or destroyed hero.
	/// </summary>
	private void OnDisable(){
        TouchEventManager.OnClick -= PlayerOnClick;
	}	

	/* VIRTUALS for OBOSPHERE - Instead of use planets use points*/
	// Virtual methods - to be overridden by obosphere
	protected virtual Vector3 GetInPlanetPosition()
	{
		return inPlanetPosition.position;
	}

	
	protected virtual Vector3 GetClosestPlanetPosition()
	{
		return transform.GetClosestPlanetPosition();
	}

	public void Pause(bool pause){ //si esta muerto no esta en pausa nunca (grillazos al morir sin esta linea)
		// Unpausing a static hero leaves it kinematic.
		if(!pause&&status.IsStatic())
			return;
		
		GetComponent<Rigidbody>().isKinematic = pause;
	}

	public void Inmune(bool isInmune){
		inmune = isInmune;
	}

	public bool IsInmune(){
		return inmune;
	}

	public PStatus GetStatus(){
		return status;
	}

	/* Operaciones de Vector*/
	
	//Player - Planet vector
	private Vector3 Normal(){
		// Points from the planet centre out to the hero.
		return (transform.position - GetInPlanetPosition()).normalized; //posicion del jugador - posicion planeta
	}
	
	private Vector3 Right(){
		// Rotates the normal 90° about the back axis. Left uses -90°, so the two are opposite
		// tangents.
		return Quaternion.AngleAxis(90, Vector3.back) * Normal();   //Vector perpendicular a normal
	}
	
	private Vector3 Left(){
		return Quaternion.AngleAxis(-90, Vector3.back) * Normal(); //-90 derecha
	}
	
	public Vector3 MovementVector(){
		switch (direction){  //dependiendo de la dirección del player
			case Planet.Direction.FREE:
				return GetComponent<Rigidbody>().velocity.normalized;
			case Planet.Direction.RIGHT:
				return Right();
			case Planet.Direction.LEFT:
				return Left();
		default:
			// Same as FREE: follows the current velocity.
			return GetComponent<Rigidbody>().velocity.normalized;  //liberar en periodos de caida para distinguir de girar en sentido a la gravedad
			//Avoiding round and round
		}
	}

	public Vector3 MovementVectorFree(){
		if (GetComponent<Rigidbody>().angularVelocity.z > 0) //solo para saber a que dir rota al caer
			return Left();
		else
			return Right();
	}
	
	
	private void SetPlanet(Transform planetTransform)
	{
		inPlanetPosition 	= planetTransform;
		// Parented so the hero moves with the planet.
		transform.parent 	= inPlanetPosition;
		if (inPlanetPosition.GetComponent<Planet> () != null) {
			inPlanetScript = inPlanetPosition.GetComponent<Planet>();
			// Only non-massive planets are recorded as the last planet on the HUD.
			if (!inPlanetScript.isMasive) { //Far from usefull code to android hud payer status
				GameUtils.PlayerHudScript.UpdateLastPlanet (planetTransform);
			}
		}
	}


	IEnumerator CheckFalling() {
		Vector3 prevPosition = transform.position;
		yield return new WaitForSeconds (0.1f);
		// 0.1 s after leaving a platform, a still-walking hero is set to JUMP when
		// GameUtils.IsOverInPlanet holds for the two positions.
		if (GameUtils.IsOverInPlanet(prevPosition, transform.position, GetInPlanetPosition()) && status.Equals (PStatus.PLANET)) {
			status = PStatus.JUMP;
		}
	}

	public bool IsInMassive(){
		return isInMasive;
	}

	public bool IsInitJump(){
		return initJump;
	}

	public void BounceInEnemy(){
		status = PStatus.JUMP;
	}

	public void ExitLevel(){
		Config.TimeNormal ();
		GetComponent<Rigidbody> ().isKinematic = true;
		status = PStatus.BAILE;
	}

	/* NOW we must notify player with this method to keep his collisions mecanics*/
	public void NotifyCollision(Collision collision){
		// Lets other objects pass their collisions through the same handling as the hero's own.
		OnCollisionEnter (collision);
	}

	public void NotifyTrigger(Collider other){
		OnTriggerEnter (other);
	}

	public void WillBeEaten(){
		status 			= PStatus.STATIC;
		// Afterwards GetPlanet and GetPlanetT return null and IsInPlanet is false.
		inPlanetPosition = null;

	}

	//Métodos para controlar el estado de perdidoEnEspacio
	private void InitPerdidoEnEspacio(){ //Llamada cuando el player sale de la gravedad de un planeta
		CancelInvoke ("PerdidoEnEspacio");
		perdidoEnEspacio = false;
		// Restarts the countdown, so only the last exit counts.
		Invoke ("PerdidoEnEspacio", timePerdidoEnEspacio);
	}

	private void PerdidoEnEspacio(){ //Player Perdido en espacio
		if (!IsInSpace ()) {
			CancelInvoke ("PerdidoEnEspacio");
			perdidoEnEspacio = false;
		} else {
			if(Config.LOG)Debug.Log ("PerdidoEnEspacio");
			perdidoEnEspacio = true;
			// Fires once per countdown, and the flag stays set until EndPerdidoEnEspacio or a
			// renewed timer clears it.
			CancelInvoke ("PerdidoEnEspacio");
			if (Config.DEBUG) {
				GameUtils.SoundScript.Play (Sound.Clips.SPRING);
			}
		}
	}

	private void EndPerdidoEnEspacio(){ //Player vuelve a un planeta
		if(Config.LOG)
			if (perdidoEnEspacio) {
				Debug.Log ("EndPerdidoEnEspacio");
			}
		CancelInvoke ("PerdidoEnEspacio");
		perdidoEnEspacio = false;
	}

	private void RenewPerdidoEnEspacio(){ //Player entre planetas
		CancelInvoke ("PerdidoEnEspacio");
		perdidoEnEspacio = false;
		Invoke ("PerdidoEnEspacio", timePerdidoEnEspacio);
	}

	public void SetPerdidoEnEspacioTime(float time){
		timePerdidoEnEspacio = time;
	}

	IEnumerator RayoC(){
		status = PStatus.ROLL;
		transform.GetComponent<Rigidbody> ().isKinematic = true;
		KillP ();
		yield return new WaitForSeconds (1f);
		// Frozen for 1 s by the ray, then rolls back unless the hero died meanwhile.
		if (!status.Equals (PStatus.MUERTE)) {
			transform.GetComponent<Rigidbody> ().isKinematic = false;
			Roll (0.5f);
		}
	}

	public void HittedByARay(){
		StartCoroutine ("RayoC");
	}

}
