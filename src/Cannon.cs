using UnityEngine;
using Lean;
using DG.Tweening;

public class Cannon : MonoBehaviour
{
	#region Delegates
	public delegate void CannonEvent (Projectile projectile);
	#endregion
	
	#region Events
	public event CannonEvent OnShoot;
	#endregion

	#region Internal Variables
	public GameController gameController;
	public UIManager uiManager;
	public LeanPool bootsPool;
	public LeanPool tomatoesPool;
	public LeanPool cakesPool;
	public Canvas canvas;

	public GameObject barrel;
	public GameObject muzzle;
	public GameObject cannonBase;

	public AudioSource soundShoot;
	public AudioSource soundTomatoShoot;
	public AudioSource soundCakeShoot;

	public float minShootAngle;
	public float maxShootAngle;

	//Tomatoo rain
	public float tomatoShotDelay;

	public ProjectileTypes EquipedWeapon;
	IntervalTrigger tomatoeShootTrigger;
	#endregion

	#region Public Properties
	public bool EnableShooting { get; set; }
	#endregion

	#region Messages

	void Awake()
	{
		//trick to create pooled projectiles before using them (to avoid runtime penalties)
		bootsPool.FastDespawn(GameObject.Find ("Boot"));
		tomatoesPool.FastDespawn(GameObject.Find ("Tomato"));
		cakesPool.FastDespawn(GameObject.Find ("Cake"));

		//tomatoe shooter tigger
		tomatoeShootTrigger = new IntervalTrigger (tomatoShotDelay);
		tomatoeShootTrigger.OnTrigger+= tomatoeShootTrigger_OnTrigger;
		tomatoeShootTrigger.TriggerFromStart=true;
	}
		
	// Update is called once per frame
	void Update () 
	{
		//check if we're holding or tapping
		if (EnableShooting && !gameController.Paused) 
		{
			if (EquipedWeapon == ProjectileTypes.Tomatoe){
				// Tomatoes fire repeatedly while the touch is held. Releasing stops the trigger,
				// so the next hold starts it again.
				if (TouchUtilities.Touching) {
					if (!tomatoeShootTrigger.Active) {
						tomatoeShootTrigger.Start ();
					} 
					tomatoeShootTrigger.Update (Time.deltaTime);
				} else {
					tomatoeShootTrigger.Stop ();
				}


			}
			else
			{
				// Other weapons fire once per tap, and a tap on the pause control is ignored.
				if (TouchUtilities.OnTap && !uiManager.TouchingPause()) {
					this.Shoot (Camera.main.ScreenToWorldPoint (TouchUtilities.TouchPosition));
				}

			}
		}
	}
		
	#endregion

	#region Private Functions

	void tomatoeShootTrigger_OnTrigger ()
	{
		Shoot (Camera.main.ScreenToWorldPoint (TouchUtilities.TouchPosition));
	}

	void Shoot(Vector2 atPosition)
	{
		//break the touch position in x and y components
		float dirX = atPosition.x - cannonBase.transform.position.x;
		float dirY = atPosition.y - cannonBase.transform.position.y;

		//calculate shoot angle
		float dirAngle = Mathf.Clamp ((Mathf.Atan2 (dirY,dirX)) * Mathf.Rad2Deg, minShootAngle, maxShootAngle);

		//rotate cannon barrel
		barrel.transform.rotation = Quaternion.Euler (0.0f, 0.0f, dirAngle);

		//Which projectile are we going to use
		Projectile projectile = null;

		//Check which weapon are we using
		switch(this.EquipedWeapon)
		{
		case ProjectileTypes.Boot:
			//Create new Projectile
			projectile = bootsPool.FastSpawn (muzzle.transform.position).GetComponent<Projectile> ();
			soundShoot.Play ();
			break;

		case ProjectileTypes.Tomatoe:
			//Create new Projectile
			projectile = tomatoesPool.FastSpawn (muzzle.transform.position).GetComponent<Projectile> ();
			soundTomatoShoot.Play ();
			break;
		
		case ProjectileTypes.Cake:
			//Create new Projectile
			projectile = cakesPool.FastSpawn (muzzle.transform.position).GetComponent<Projectile> ();
			soundCakeShoot.Play ();
			break;

		default:
			break;
		}

		//parent projectile to Canvas
		projectile.transform.parent = canvas.transform;
		projectile.transform.localScale = new Vector3 (100f,100f,100f);
		//Set projectile data
		projectile.Angle = dirAngle;
		// ComputeVelocity runs only after this shot's angle and speed are set.
		projectile.Speed = projectile.TravelSpeed;

		//Calculate initial velocity
		projectile.ComputeVelocity();

		//Shot animation
		Sequence barrelAnimation = DOTween.Sequence ();
		// The barrel squashes to 120 by 90 in 0.15 s, then springs back to 100 in 0.25 s, so each
		// shot takes 0.4 s.
		barrelAnimation.Append(barrel.transform.DOScale (new Vector3(120f, 90f, 100f), 0.15f).SetEase(Ease.OutSine))
			.Append(barrel.transform.DOScale (new Vector3(100f, 100f, 100f), 0.25f).SetEase(Ease.OutBack));

		// The event is null when nothing is subscribed.
		if(OnShoot != null){
			OnShoot (projectile);
		}
	}

	public void DespawnProjectile(Projectile projectile)
	{
		bootsPool.FastDespawn (projectile.gameObject);
	}

	#endregion
}
