/*
 * Turns a scene object into a shop item or free pickup that sets upgrade flags or adds stats on
 * the Player's controls and health components. Each instance is set up by one or more public bool
 * flags. pickUp charges the matching prices from the money passed in and writes the remainder back
 * to the player. OnTriggerEnter hands out free items, plus the five flags that pickUp never
 * checks. Once the player owns scissors, pickUp halves prices by doubling and then halving money,
 * and halfOff relabels price text. spawnItemPopup shows the item's name and effect in front of the
 * GUI Camera.
 */
using UnityEngine;

public class itemPickup : MonoBehaviour {
	public bool backpack;
	/// <summary>
	/// Item kind flags are set per instance. Every check below is an independent if, so an instance
	/// with several flags set is handled as each of them in turn.
	/// </summary>
	public bool 
		bubbleGum, kissOfDeath, lightningBolt, powderKeg, 
		skeletonKey, spinach, springShoes, wingedFoot,
		anchor, horseShoe, rum, scissors, blowfish,
		armors, bombs, healths, mystery, blubber, skull,
		wings, coat, scream;
	
	public AudioClip pickupSound;
	
	public GameObject itemName, itemEffect;
	/// <summary>
	/// Free items are granted on contact without spending the player's money. In Start they lose
	/// their price label and are untagged.
	/// </summary>
	public bool free = false;
	void OnTriggerEnter(Collider other) {
		// Only colliders whose tag string equals Player trigger anything.
		if(other.tag == "Player"){
		if (free == true) {
			// Passes a sum far above any price so every affordable check succeeds. Because the
			// remainder stays above 10000, the last check in pickUp leaves the player's real money
			// untouched. Example: a free Rum gives 999999 - 250 = 999749, which is not stored.
			pickUp (999999);
				}	
			// These five flags are granted on any player contact, free or not, because no price is
			// checked here and pickUp never looks at them.
			if(blubber){
				GameObject.Find("Player").GetComponent<controls>().blubber = true;
				spawnItemPopup("Dobee's Blubber", "Boosts Health, lowers speed");
				AudioSource.PlayClipAtPoint(pickupSound, this.transform.position);
				// Destroy takes effect after the current frame, so the remaining checks in this
				// call still run.
				Destroy(this.gameObject);
			}
			if(skull){
				GameObject.Find("Player").GetComponent<controls>().skull = true;
				spawnItemPopup("Skullito's Soul", "Floating bombs!");
				AudioSource.PlayClipAtPoint(pickupSound, this.transform.position);
				Destroy(this.gameObject);
			}
			if(wings){
				GameObject.Find("Player").GetComponent<controls>().wings = true;
				spawnItemPopup("Iris' Wings", "Tap space to fly!");
				AudioSource.PlayClipAtPoint(pickupSound, this.transform.position);
				Destroy(this.gameObject);
			}
			if(coat){
				GameObject.Find("Player").GetComponent<controls>().coat = true;
				GameObject.Find("Player").GetComponent<health>().armor+=5f;
				spawnItemPopup("Hanz's Coat", "Increases health, 2 free armor");
				AudioSource.PlayClipAtPoint(pickupSound, this.transform.position);
				Destroy(this.gameObject);
			}
			if(scream){
				GameObject.Find("Player").GetComponent<controls>().scream = true;
				spawnItemPopup("Banshee's Scream", "Damage up!");
				AudioSource.PlayClipAtPoint(pickupSound, this.transform.position);
				Destroy(this.gameObject);
			}
			
			
			}
		
		
		}
	
	/// <summary>
	/// Buys, in the fixed order below, whichever flagged items the given balance covers, then
	/// stores what is left on the player. Each purchase grants the item, shows its popup, plays the
	/// sound at the item's position and subtracts the price.
	/// </summary>
	public void pickUp(int money){
	
		// Read once before any purchase, so buying Scissors in this same call does not discount
		// it.
		bool haveScissorz = GameObject.Find("Player").GetComponent<controls>().scissors;
		if(haveScissorz == true){
			// Doubling before paying full prices and halving afterwards makes every item cost
			// half. Example: 300 money doubles to 600, Kiss Of Death takes 300 leaving 300, and
			// halving gives 150, the same as paying 150.
			money *= 2;
		}
	//money math

		if(bubbleGum && money >= 50){
		GameObject.Find("Player").GetComponent<controls>().bubbleGum = true;
		spawnItemPopup("Gum", "Sticky bombs");
			money -= 50;
			AudioSource.PlayClipAtPoint(pickupSound, this.transform.position);
			Destroy(this.gameObject);
	}
	
		if(kissOfDeath && money >= 300){
		GameObject.Find("Player").GetComponent<controls>().kissOfDeath = true;
			spawnItemPopup("Kiss Of Death", "More damage!");
			money -= 300;
			AudioSource.PlayClipAtPoint(pickupSound, this.transform.position);
			Destroy(this.gameObject);
	}
	
		if(lightningBolt && money >= 400){
		GameObject.Find("Player").GetComponent<controls>().lightningBolt = true;
			spawnItemPopup("Lightning Bolt", "Move + shoot faster");
			money -= 400;
			AudioSource.PlayClipAtPoint(pickupSound, this.transform.position);
			Destroy(this.gameObject);
	}
	
		if(powderKeg && money >= 150){
		GameObject.Find("Player").GetComponent<controls>().powderKeg = true;
			spawnItemPopup("Powder Keg", "More powerful bombs");
			money -= 150;
			AudioSource.PlayClipAtPoint(pickupSound, this.transform.position);
			Destroy(this.gameObject);
	}
	
		if(spinach && money >= 250){
		GameObject.Find("Player").GetComponent<controls>().spinach = true;
			GameObject.Find("Player").GetComponent<health>().currentHealth += 2f;
			spawnItemPopup("Spinach", "Increased health, throw bombs farther");
			money -= 250;
			AudioSource.PlayClipAtPoint(pickupSound, this.transform.position);
			Destroy(this.gameObject);
	}
	
		if(springShoes && money >= 150){
		GameObject.Find("Player").GetComponent<controls>().springShoes = true;
			spawnItemPopup("Spring", "Jump higher");
			money -= 150;
			AudioSource.PlayClipAtPoint(pickupSound, this.transform.position);
			Destroy(this.gameObject);
	}
	
		if(wingedFoot && money >= 200){
		GameObject.Find("Player").GetComponent<controls>().wingedFoot = true;
			spawnItemPopup("Winged Foot", "Move faster");
			money -= 200;
			AudioSource.PlayClipAtPoint(pickupSound, this.transform.position);
			Destroy(this.gameObject);
	}
		
		
		if(anchor && money >= 25){
		GameObject.Find("Player").GetComponent<controls>().anchor = true;
			spawnItemPopup("Anchor", "Fall faster");
			money -= 25;
			AudioSource.PlayClipAtPoint(pickupSound, this.transform.position);
			Destroy(this.gameObject);
	}
		
		if(horseShoe && money >= 250){
		GameObject.Find("Player").GetComponent<controls>().horseShoe = true;
			spawnItemPopup("Horseshoe", "More loot!");
			money -= 250;
			AudioSource.PlayClipAtPoint(pickupSound, this.transform.position);
			Destroy(this.gameObject);
	}

		if(scissors && money >= 350){
		GameObject.Find("Player").GetComponent<controls>().scissors = true;
			spawnItemPopup("Scissors", "Cut prices in half");
			// Relabels every item for sale currently in the scene, including this one, at half
			// price; free items have no label left. Items spawned later relabel themselves in Start.
			itemPickup[] itemsForSale = FindObjectsOfType(typeof(itemPickup)) as itemPickup[];
			foreach(itemPickup item in itemsForSale){
				if(!item.free){
				item.halfOff();
				}
			}
			// Because haveScissorz was read before this purchase, Scissors costs the full 350, and
			// its discount applies from the next call.
			money -= 350;
			AudioSource.PlayClipAtPoint(pickupSound, this.transform.position);
			Destroy(this.gameObject);
	}

		
		if(rum && money >= 250){
		GameObject.Find("Player").GetComponent<controls>().rum = true;
			spawnItemPopup("Rum", "Boosts damage & fire rate, lowers health");			money -= 250;
			AudioSource.PlayClipAtPoint(pickupSound, this.transform.position);
			Destroy(this.gameObject);
	}
	
		if(armors && money >= 150){
		// Random.Range with int arguments excludes the upper bound, so this adds 2 to 5 armor. The
		// bomb and health boxes below use the same range.
		GameObject.Find("Player").GetComponent<health>().armor += Random.Range(2, 6);
			spawnItemPopup("Armor Box", "Gives armor");
			money -= 150;
			AudioSource.PlayClipAtPoint(pickupSound, this.transform.position);
			Destroy(this.gameObject);
	}
		
		if(bombs && money >= 50){
		GameObject.Find("Player").GetComponent<controls>().bombs += Random.Range(2, 6);
			spawnItemPopup("Bombs", "Gives bombs");
			money -= 50;
			AudioSource.PlayClipAtPoint(pickupSound, this.transform.position);
			Destroy(this.gameObject);
	}
		
		if(healths && money >= 100){
		GameObject.Find("Player").GetComponent<health>().currentHealth += Random.Range(2, 6);
			spawnItemPopup("Health Box", "Gives health");
			money -= 100;
			AudioSource.PlayClipAtPoint(pickupSound, this.transform.position);
			Destroy(this.gameObject);
	}
	
		if(mystery && money >= 200){
			// The Mystery Box pays 200 for one random grant chosen by randomItem.
			randomItem();
			money -= 200;
			AudioSource.PlayClipAtPoint(pickupSound, this.transform.position);
			Destroy(this.gameObject);
	}
	
		if(blowfish && money >= 300){
			GameObject.Find("Player").GetComponent<controls>().blowfish = true;
			spawnItemPopup("Blowfish", "Poison damage!");
			money -= 300;
			AudioSource.PlayClipAtPoint(pickupSound, this.transform.position);
			Destroy(this.gameObject);
	}
		
		if(haveScissorz == true){
			// Integer division drops a remainder. Example: 13 money doubles to 26, Anchor takes 25
			// leaving 1, and 1 halves to 0.
			money /= 2;
		}
		
		// Balances of 10000 or more are not stored. This is what keeps the 999999 sum from the
		// free path off the player.
		if(money < 10000){
			GameObject.Find("Player").GetComponent<controls>().money = money;
		}
}
	
	/// <summary>
	/// Draws cases 0 to 14 until one succeeds. An upgrade case succeeds only if the player lacks
	/// that flag and no clone of its shop prefab is in the scene, so it never grants something
	/// already owned or on display. Cases 11 to 13 always succeed, so the loop ends even when every
	/// upgrade is taken.
	/// </summary>
	void randomItem(){
		bool gotIt = false;
		controls player = GameObject.Find("Player").GetComponent<controls>();
		while(gotIt == false){
		int chance = Random.Range(0, 15);
		
		switch(chance){
		
		case 0:
			// GameObject.Find returns null when nothing by that name exists, and a missing Unity
			// object compares equal to false here.
			if(player.bubbleGum == false && GameObject.Find("gumPrefab(Clone)") == false){
			GameObject.Find("Player").GetComponent<controls>().bubbleGum = true;
			spawnItemPopup("Gum", "Sticky bombs");
			gotIt = true;
			}
			break;
		case 1:
			if(player.kissOfDeath == false && GameObject.Find("kissofdeathPrefab(Clone)") == false){
			GameObject.Find("Player").GetComponent<controls>().kissOfDeath = true;
			spawnItemPopup("Kiss Of Death", "More damage!");
			gotIt = true;
			}
			break;
		case 2:
			if(player.lightningBolt == false && GameObject.Find("lightningboltPrefab(Clone)") == false){
			GameObject.Find("Player").GetComponent<controls>().lightningBolt = true;
			spawnItemPopup("Lightning Bolt", "Move + shoot faster");
			gotIt = true;
			}
			break;
		case 3:
			if(player.powderKeg == false && GameObject.Find("powderkegPrefab(Clone)") == false){
			GameObject.Find("Player").GetComponent<controls>().powderKeg = true;
			spawnItemPopup("Powder Keg", "More powerful bombs");
			gotIt = true;
			}
			break;
		case 4:
			if(player.spinach == false && GameObject.Find("spinachPrefab(Clone)") == false){
			GameObject.Find("Player").GetComponent<controls>().spinach = true;
			spawnItemPopup("Spinach", "Increased health, throw bombs farther");
			gotIt = true;
			}
			break;
		case 5:
			if(player.springShoes == false && GameObject.Find("springPrefab(Clone)") == false){
			GameObject.Find("Player").GetComponent<controls>().springShoes = true;
			spawnItemPopup("Spring", "Jump higher");
			gotIt = true;
			}
			break;
		case 6:
			if(player.wingedFoot == false && GameObject.Find("wingedbootPrefab(Clone)") == false){
			GameObject.Find("Player").GetComponent<controls>().wingedFoot = true;
			spawnItemPopup("Winged Foot", "Move faster");
			gotIt = true;
			}
			break;
		case 7:
			if(player.anchor == false && GameObject.Find("anchorPrefab(Clone)") == false){
			GameObject.Find("Player").GetComponent<controls>().anchor = true;
			spawnItemPopup("Anchor", "Fall faster");
			gotIt = true;
			}
			break;
		case 8:
			if(player.horseShoe == false && GameObject.Find("horseShoePrefab(Clone)") == false){
			GameObject.Find("Player").GetComponent<controls>().horseShoe = true;
			spawnItemPopup("Horseshoe", "More loot!");
			gotIt = true;
			}
			break;
		case 9:
			if(player.rum == false && GameObject.Find("rumPrefab(Clone)") == false){
			GameObject.Find("Player").GetComponent<controls>().rum = true;
			spawnItemPopup("Rum", "Boosts damage & fire rate, lowers health");			
			gotIt = true;
			}
			break;
		case 10:
			if(player.scissors == false && GameObject.Find("scissorsPrefab(Clone)") == false){
			GameObject.Find("Player").GetComponent<controls>().scissors = true;
			spawnItemPopup("Scissors", "Cut prices in half!");
			// Does the same relabeling as the Scissors purchase in pickUp, so the discount shows
			// at once when the mystery box grants Scissors.
			foreach(itemPickup item in FindObjectsOfType(typeof(itemPickup)) as itemPickup[]){
				if(!item.free){
				item.halfOff();
				}
			}
			gotIt = true;
			}
			break;
		case 11:
			// Stat boxes from the mystery box roll 1 to 5, while the bought boxes roll 2 to 5.
			GameObject.Find("Player").GetComponent<health>().armor += Random.Range(1, 6);
			spawnItemPopup("Armor Box", "Gives armor");
			gotIt = true;
			break;
		case 12:
			GameObject.Find("Player").GetComponent<controls>().bombs += Random.Range(1, 6);
			spawnItemPopup("Bomb Box", "Gives bombs");
			gotIt = true;
			break;
		case 13:
			GameObject.Find("Player").GetComponent<health>().currentHealth += Random.Range(1, 6);
			spawnItemPopup("Health Box", "Gives health");
			gotIt = true;
			break;
		case 14:
			
			if(player.blowfish == false && GameObject.Find("blowFishPrefab(Clone)") == false){
			GameObject.Find("Player").GetComponent<controls>().blowfish = true;
			spawnItemPopup("Blowfish", "Poison Damage!");
			gotIt = true;
			}
			break;
		}
	
		}
	}
	
	/// <summary>
	/// Overwrites the TextMesh on the child named Text with a fixed half-price string, so that
	/// child must exist. The ifs run in order, so with several flags set the last match's label
	/// remains. Anchor shows 13 for its 25 price, and Scissors keeps 350 because its own purchase
	/// is never discounted.
	/// </summary>
	public void halfOff(){
			if(bubbleGum){
				this.transform.FindChild("Text").GetComponent<TextMesh>().text = "Bubble Gum: $25";
			}
			if(kissOfDeath){
				this.transform.FindChild("Text").GetComponent<TextMesh>().text = "Kiss of Death: $150";
			}
			if(lightningBolt){
				this.transform.FindChild("Text").GetComponent<TextMesh>().text = "Lightning Bolt: $200";
			}
			if(powderKeg){
				this.transform.FindChild("Text").GetComponent<TextMesh>().text = "Powder Keg: $75";
			}
			if(spinach){
				this.transform.FindChild("Text").GetComponent<TextMesh>().text = "Spinach: $125";
			}
			if(springShoes){
				this.transform.FindChild("Text").GetComponent<TextMesh>().text = "Spring: $75";
			}
			if(wingedFoot){
				this.transform.FindChild("Text").GetComponent<TextMesh>().text = "Winged Foot: $100";
			}
			if(anchor){
				this.transform.FindChild("Text").GetComponent<TextMesh>().text = "Anchor: $13";
			}
			if(horseShoe){
				this.transform.FindChild("Text").GetComponent<TextMesh>().text = "Horseshoe: $125";
			}
			if(scissors){
				this.transform.FindChild("Text").GetComponent<TextMesh>().text = "Scissors: $350";
			}
			if(rum){
				this.transform.FindChild("Text").GetComponent<TextMesh>().text = "Rum: $125";
			}
			if(armors){
				this.transform.FindChild("Text").GetComponent<TextMesh>().text = "Armor Box: $75";
			}
			if(bombs){
				this.transform.FindChild("Text").GetComponent<TextMesh>().text = "Bomb Box: $25";
			}
			if(healths){
				this.transform.FindChild("Text").GetComponent<TextMesh>().text = "Health Box: $50";
			}
			if(mystery){
				this.transform.FindChild("Text").GetComponent<TextMesh>().text = "Mystery Box: $100";
			}
			if(blowfish){
				this.transform.FindChild("Text").GetComponent<TextMesh>().text = "Blowfish: $150";
			}
}
	
	/// <summary>
	/// Returns the display name of the first flag set, in this fixed order. It returns the string
	/// NULL when none is set, which covers items flagged only as blubber, skull, wings, coat,
	/// scream or backpack.
	/// </summary>
	public string getName () {
	
		if(bubbleGum){
				return "Gum";
			}
			if(kissOfDeath){
				return "Kiss of Death";
			}
			if(lightningBolt){
				return "Lightning Bolt";
			}
			if(powderKeg){
				return "Powder Keg";
			}
			if(spinach){
				return "Spinach";
			}
			if(springShoes){
				return "Spring";
			}
			if(wingedFoot){
				return "Winged Foot";
			}
			if(anchor){
				return "Anchor";
			}
			if(horseShoe){
				return "Horseshoe";
			}
			if(scissors){
				return "Scissors";
			}
			if(rum){
				return "Rum";
			}
			if(armors){
				return "Armor Box";
			}
			if(bombs){
				return "Bomb Box";
			}
			if(healths){
				return "Health Box";
			}
			if(mystery){
				return "Mystery Box";
			}
			if(blowfish){
				return "Blowfish";
			}
	return "NULL";
	}
	
	/// <summary>
	/// Creates one copy each of the itemName and itemEffect prefabs as children of the object named
	/// GUI Camera, and both need a TextMesh. The name sits 0.5 units above the effect, both 3 units
	/// out along the camera's local z. Each call adds a new pair, and nothing here removes them.
	/// </summary>
	void spawnItemPopup(string theName, string theEffect){
		GameObject itemText = Instantiate(itemName) as GameObject;
		itemText.transform.parent = GameObject.Find("GUI Camera").transform;
		itemText.transform.localPosition = new Vector3(0, 1, 3);
		itemText.transform.localRotation = Quaternion.identity;
		itemText.GetComponent<TextMesh>().text = theName;
		
		GameObject effectText = Instantiate(itemEffect) as GameObject;
		effectText.transform.parent = GameObject.Find("GUI Camera").transform;
		effectText.transform.localPosition = new Vector3(0, 0.5f, 3);
		effectText.transform.localRotation = Quaternion.identity;
		effectText.GetComponent<TextMesh>().text = theEffect;
		
	}
	
	/// <summary>
	/// Items created after Scissors was bought relabel themselves here, because the relabeling at
	/// purchase only reaches items that already exist.
	/// </summary>
	void Start () {
		if(GameObject.Find("Player").GetComponent<controls>().scissors == true){
			halfOff();
		}
		if(free == true){
			// Free items lose their Text child, which is why the scissors relabeling skips them:
			// halfOff would otherwise look for a child that is gone.
			Destroy(this.transform.FindChild("Text").gameObject);
			tag = "Untagged";
		}
	}
	
	
	void Update () {
	
	}
}
