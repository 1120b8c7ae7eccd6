/*
 * Spawns exactly one randomly chosen item at this object's position and rotation when it starts,
 * drawing again until a draw is allowed. It reads the controls component on the object named
 * "Player" to skip items the player already has, and searches the scene by name to skip items
 * already lying somewhere. Guns are renamed after spawning so these name searches can find them;
 * other items get this spawner's free flag copied onto their itemPickup component. Cases 16 to 19
 * spawn with no check.
 */
using UnityEngine;

public class itemSpawner : MonoBehaviour {
	
	public GameObject bubbleGum;
	public GameObject kissOfDeath;
	public GameObject lightningBolt;
	public GameObject powderKeg;
	public GameObject spinach;
	public GameObject springShoes;
	public GameObject wingedFoot;
	public GameObject shotgun;
	public GameObject m14;
	public GameObject crossbow;
	public GameObject gilead;
	public GameObject anchor;
	public GameObject horseShoe;
	public GameObject rum;
	public GameObject scissors;
	public GameObject nadeLauncher;
	public GameObject armors;
	public GameObject bombs;
	public GameObject healths;
	public GameObject mystery;
	public GameObject trident;
	public GameObject blowfish;
	
	/// <summary>
	/// Copied onto the itemPickup of every non-gun item spawned here; guns never receive it.
	/// </summary>
	public bool free;
	
	// Use this for initialization
	void Start () {
	
		controls player;
		// Needs an active object named exactly "Player" that carries a controls component,
		// otherwise this line throws and nothing spawns.
		player = GameObject.Find ("Player").GetComponent<controls>();
		
		bool itemSpawned = false;
		// Each pass draws once; a draw whose item is owned or already in the scene spawns nothing
		// and the loop draws again. Cases 16 to 19 always spawn, so every draw has at least a 4 in
		// 22 chance of ending the loop.
		while(!itemSpawned)
		{
			int randomItem;
			// The integer overload excludes the upper bound, giving 0 to 21, one value per case
			// below; adding an item means raising 22 as well.
			randomItem = Random.Range(0,22);
			
			switch(randomItem)
			{
			case 0:
				// Gun guard: the player's current gun is compared by name, and GameObject.Find
				// catches an unclaimed copy of this gun already in the scene.
				if(player.myGun != "Gilead's Gun" && !GameObject.Find ("Gilead's Gun"))
				{
				GameObject _instance = Instantiate(gilead, transform.position, transform.rotation) as GameObject;
				// Without this rename the clone would carry Unity's default "(Clone)" suffix, and
				// the Find check above could never match it, allowing duplicate guns.
				_instance.name = "Gilead's Gun";
				itemSpawned = true;
				}
				break;
			case 1:
				// Non-gun items keep Unity's default clone name, the prefab name plus "(Clone)",
				// so this string must match the prefab asset's name exactly or duplicates slip
				// through.
				if(!player.bubbleGum && !GameObject.Find ("gumPrefab(Clone)"))
				{
					GameObject _instance = Instantiate(bubbleGum, transform.position, transform.rotation) as GameObject;
					// The prefab must have an itemPickup component, otherwise this throws after
					// the item has already been instantiated.
					_instance.GetComponent<itemPickup>().free = free;
					itemSpawned = true;
				}
				break;
			case 2:
				if(!player.kissOfDeath && !GameObject.Find ("kissofdeathPrefab(Clone)"))
				{
					GameObject _instance = Instantiate(kissOfDeath, transform.position, transform.rotation) as GameObject;
					_instance.GetComponent<itemPickup>().free = free;
					itemSpawned = true;
				}
				break;
			case 3:
				if(!player.lightningBolt && !GameObject.Find ("lightningboltPrefab(Clone)"))
				{
					GameObject _instance = Instantiate(lightningBolt, transform.position, transform.rotation) as GameObject;
					_instance.GetComponent<itemPickup>().free = free;
					itemSpawned = true;
				}
				break;
			case 4:
				if(!player.powderKeg && !GameObject.Find ("powderkegPrefab(Clone)"))
				{
					GameObject _instance = Instantiate(powderKeg, transform.position, transform.rotation) as GameObject;
					_instance.GetComponent<itemPickup>().free = free;
					itemSpawned = true;
				}
				break;
			case 5:
				if(!player.spinach && !GameObject.Find ("spinachPrefab(Clone)"))
				{
					GameObject _instance = Instantiate(spinach, transform.position, transform.rotation) as GameObject;
					_instance.GetComponent<itemPickup>().free = free;
					itemSpawned = true;
				}
				break;
			case 6:
				if(!player.springShoes && !GameObject.Find ("springPrefab(Clone)"))
				{
					GameObject _instance = Instantiate(springShoes, transform.position, transform.rotation) as GameObject;
					_instance.GetComponent<itemPickup>().free = free;
					itemSpawned = true;
				}
				break;
			case 7:
				if(!player.wingedFoot && !GameObject.Find ("wingedbootPrefab(Clone)"))
				{
					GameObject _instance = Instantiate(wingedFoot, transform.position, transform.rotation) as GameObject;
					_instance.GetComponent<itemPickup>().free = free;
					itemSpawned = true;
				}
				break;
			
			case 8:
				// Same gun guard as case 0, keyed on "Shotgun".
				if(player.myGun != "Shotgun" && !GameObject.Find ("Shotgun"))
				{
				GameObject _instance = Instantiate(shotgun, transform.position, transform.rotation) as GameObject;
				_instance.name = "Shotgun";
					itemSpawned = true;
			}
				break;
			
			case 9:
				if(player.myGun != "M14" && !GameObject.Find ("M14"))
				{
					GameObject _instance = Instantiate(m14, transform.position, transform.rotation) as GameObject;
					_instance.name = "M14";
					itemSpawned = true;
				}
				break;
			case 10:
				if(player.myGun != "Crossbow" && !GameObject.Find ("Crossbow"))
				{
					GameObject _instance = Instantiate(crossbow, transform.position, transform.rotation) as GameObject;
					_instance.name = "Crossbow";
					itemSpawned = true;
				}
				break;
			
			case 11:
				// Same item guard as case 1, using the anchor flag on controls.
				if(!player.anchor && !GameObject.Find ("anchorPrefab(Clone)"))
				{
					GameObject _instance = Instantiate(anchor, transform.position, transform.rotation) as GameObject;
					_instance.GetComponent<itemPickup>().free = free;
					itemSpawned = true;
				}
				break;
			case 12:
				if(!player.horseShoe && !GameObject.Find ("horseShoePrefab(Clone)"))
				{
					GameObject _instance = Instantiate(horseShoe, transform.position, transform.rotation) as GameObject;
					_instance.GetComponent<itemPickup>().free = free;
					itemSpawned = true;
				}
				break;
			case 13:
				if(!player.rum && !GameObject.Find ("rumPrefab(Clone)"))
				{
					GameObject _instance = Instantiate(rum, transform.position, transform.rotation) as GameObject;
					_instance.GetComponent<itemPickup>().free = free;
					itemSpawned = true;
				}
				break;
			case 14:
				if(!player.scissors && !GameObject.Find ("scissorsPrefab(Clone)"))
				{
					GameObject _instance = Instantiate(scissors, transform.position, transform.rotation) as GameObject;
					_instance.GetComponent<itemPickup>().free = free;
					itemSpawned = true;
				}
				break;
			
			case 15:
				// Same gun guard as case 0, keyed on "Grenade Launcher".
				if(player.myGun != "Grenade Launcher" && !GameObject.Find ("Grenade Launcher"))
				{
					GameObject _instance = Instantiate(nadeLauncher, transform.position, transform.rotation) as GameObject;
					_instance.name = "Grenade Launcher";
					itemSpawned = true;
				}
				break;
			
			case 16:
				// Consumable boxes have no ownership or scene check, so several can exist at once;
				// this is what guarantees the loop can finish.
				GameObject _armorBox = Instantiate(armors, transform.position, transform.rotation) as GameObject;
				_armorBox.GetComponent<itemPickup>().free = free;
				itemSpawned = true;
				break;
			case 17:
				GameObject _bombBox = Instantiate(bombs, transform.position, transform.rotation) as GameObject;
				_bombBox.GetComponent<itemPickup>().free = free;
				itemSpawned = true;
				break;
			case 18:
				GameObject _healthBox = Instantiate(healths, transform.position, transform.rotation) as GameObject;
				_healthBox.GetComponent<itemPickup>().free = free;
				itemSpawned = true;
				break;
			case 19:
				// The mystery box follows the same unchecked path as the other three boxes.
				GameObject _mysteryBox = Instantiate(mystery, transform.position, transform.rotation) as GameObject;
				_mysteryBox.GetComponent<itemPickup>().free = free;
				itemSpawned = true;
				break;
			
			case 20:
				// Same gun guard as case 0, keyed on "Trident".
				if(player.myGun != "Trident" && !GameObject.Find ("Trident"))
				{
					GameObject _instance = Instantiate(trident, transform.position, transform.rotation) as GameObject;
					_instance.name = "Trident";
					itemSpawned = true;
				}
				break;
			
			case 21:
				// Last case; its Find string is matched case-sensitively against the clone name.
				if(!player.blowfish && !GameObject.Find ("blowFishPrefab(Clone)"))
				{
					GameObject _instance = Instantiate(blowfish, transform.position, transform.rotation) as GameObject;
					_instance.GetComponent<itemPickup>().free = free;
					itemSpawned = true;
				}
				break;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
