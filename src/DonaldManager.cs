/*
 * Spawns targets from three pools at a marker, parents them under a container with a random
 * horizontal offset and a uniform scale, and relays their hit, death and base events to the
 * GameController on the same object. It also owns the switches targets read every step:
 * EnableCollisions and MovementTimeScale.
 */
using UnityEngine;

public class DonaldManager : MonoBehaviour {
    public Lean.LeanPool weakDonaldsPool;
    public Lean.LeanPool strongDonaldsPool;
    public Lean.LeanPool bossDonaldsPool;
    public GameObject container;
    public GameObject spawnMarker;
    public AudioSource soundFaceHit;
    public AudioSource soundMetalHit;
    public float maxSpawnOffsetX;

    public bool EnableCollisions { get; set; }
    public float MovementTimeScale { get; set; }
    private GameController gameController;

    public DonaldManager() {
        this.MovementTimeScale = 1;
    }

    private void Awake() {
        // Puts the scene objects found by these names into their pools during Awake.
        this.weakDonaldsPool.FastDespawn(GameObject.Find("Weak Donald"));
        this.strongDonaldsPool.FastDespawn(GameObject.Find("Strong Donald"));
        this.bossDonaldsPool.FastDespawn(GameObject.Find("Boss Donald"));
        this.gameController = GetComponent<GameController>();
    }

    public Donald SpawnDonald(Donald.DonaldTypes type) {
        // The integer range 1 to 2 picks the side. The offset is uniform between 0 and
        // maxSpawnOffsetX, mirrored to the left or right.
        int direction = (Random.Range(1, 3) == 1) ? -1 : 1;
        return this.SpawnDonald(type, Random.Range(0.0f, this.maxSpawnOffsetX) * direction);
    }

    public Donald SpawnDonald(Donald.DonaldTypes type, float offsetX) {
        // The default scale of 100 is applied to all three axes.
        return this.SpawnDonald(type, offsetX, 100);
    }

    public Donald SpawnDonald(Donald.DonaldTypes type, float offsetX, float scale) {
        Donald donald = null;

        if (type == Donald.DonaldTypes.Weak) {
            donald = this.weakDonaldsPool.FastSpawn(this.spawnMarker.transform.position).GetComponent<Donald>();
        } else if (type == Donald.DonaldTypes.Strong) {
            donald = strongDonaldsPool.FastSpawn(this.spawnMarker.transform.position).GetComponent<Donald>();
        } else if (type == Donald.DonaldTypes.Boss) {
            donald = bossDonaldsPool.FastSpawn(this.spawnMarker.transform.position).GetComponent<Donald>();
        }

        donald.transform.parent = this.container.transform;
        // Only local x is overwritten. Local y and z keep the spawn marker's position expressed
        // relative to the container after reparenting.
        donald.transform.localPosition = new Vector3(offsetX,
            donald.transform.localPosition.y,
            donald.transform.localPosition.z);
        donald.transform.localScale = new Vector3(scale, scale, scale);

        return donald;
    }

    public void OnHit(Donald donald, Projectile projectile) {
        // Weak and boss targets always use the face sound. Strong targets use the metal sound
        // until the hit that takes their lives to 0.
        if (donald.type == Donald.DonaldTypes.Weak || donald.type == Donald.DonaldTypes.Boss || donald.Lives <= 0)
            this.soundFaceHit.Play();
        else
            this.soundMetalHit.Play();

        this.gameController.OnHit(donald, projectile);
    }

    public void OnDie(Donald donald, Projectile projectile) {
        this.gameController.OnDie(donald, projectile);
    }

    public void OnBaseReached(Donald donald) {
        this.gameController.OnBaseReached(donald);
    }
}
