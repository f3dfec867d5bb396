using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// This script manages everything hitbox/hurtbox related.
/// It works by looping over the images of whatever animation is currently playing, and,
/// if that image has hitboxes made for it, it builds the images and
/// renders it using a 2D Box Collider and A Sprite Renderer.
/// Attach this script to any object you want to give boxes to!
/// </summary>
public class HitboxController : MonoBehaviour
{

	/// <summary>
    /// The motherShip. Holds every animation name for the character this script is attached to.
    /// </summary>
	public string[] animationNames;

	/// <summary>
    /// Because there is no way I could control how all the other artists set up their games, they will have
    /// varying graphical scales. However, colliders work on a 1 unit x 1 unit cube. This is for finding
    /// the approriate value to multiple the hitbox position values so that they appear on diffrent graphical scaling.
    /// </summary>
    public int PixelsToUnits;

    /// <summary>
    /// The index of the player this controller belongs to.
    /// </summary>
	public int playerIndex;

	/// <summary>
    /// The character (green) hitbox prefab.
    /// </summary>
	public GameObject emptyCharacterBox;

    /// <summary>
    /// The attack(red) hitbox prefab.
    /// </summary>
	public GameObject emptyAttackBox;

	/// <summary>
    /// Determines if all hitboxes of this controller should also render a 3D cube on the GUI for testing.
    /// </summary>
	public bool enableHitboxRendering;

    /// <summary>
    /// The characters name. Used in both Folder path and Dictionary keys.
    /// </summary>
	private string characterName;

    /// <summary>
    /// Holds all the hitboxes extracted from the xml files. The keys are building this way :
    /// "CharacterName/AnimationName/AnimationName_FrameNumber". This is the jankiest line of code in the whole project.
    /// Currently, it supports multiple lists of 5-point hurtboxes per frame.
    /// </summary>
	private Dictionary<string, List<Hitbox>> characterHitboxes;

    /// <summary>
    /// Holds all the hitboxes extracted from the xml files. The keys are building this way :
    /// "CharacterName/AnimationName/AnimationName_FrameNumber". This is the jankiest line of code in the whole project.
    /// Currently, it supports multiple lists of red and yellow hitboxes (all of which are considered hitboxes) per frame.
    /// </summary>
	private Dictionary<string, List<Hitbox>> attackHitboxes;
	
    /// <summary>
    /// Holds all the hitboxes extracted from the xml files. The keys are building this way :
    /// "CharacterName/AnimationName/AnimationName_FrameNumber". This is the jankiest line of code in the whole project.
    /// Currently, it supports multiple lists of blue projectile hitboxes (all of which are considered hitboxes) per frame.
    /// </summary>
	private Dictionary<string, List<Hitbox>> projectileHitboxes;

    /// <summary>
    /// A handle to the actual animator. Used to get called anims.
    /// </summary>
	private Animator anim;

    /// <summary>
    /// A handle of the actual spriteRenderer. Used to get called sprite frame.
    /// </summary>
	private SpriteRenderer renderer;

    /// <summary>
    /// The GameObject of the empty CharacterHitboxes child for parenting.
    /// </summary>
	private GameObject CharacterHitboxObject;

    /// <summary>
    /// The GameObject of the empty AttackHitboxes child for parenting.
    /// </summary>
	private GameObject AttackHitboxObject;

    /// <summary>
    /// On scene start, initialize all data and fill in the dictionary.
    /// The big clunky grouping of if statements are derived from how I've decided to assign
    /// hitbox types roughly based on color and the keys for the dictionaries.
    /// </summary>
	void Start ()
	{
		// "(Clone)" is stripped so spawned instances use the same folder and keys as the prefab.
		characterName = transform.name;

		int remove = characterName.IndexOf("(Clone)");

		characterName = remove != -1 ? characterName.Remove(remove) : characterName;

		characterHitboxes = new Dictionary<string,List<Hitbox>> ();

		attackHitboxes = new Dictionary<string, List<Hitbox>> ();

		projectileHitboxes = new Dictionary<string, List<Hitbox>> ();

		anim = GetComponent<Animator> ();

		renderer = GetComponent<SpriteRenderer> ();

		CharacterHitboxObject = transform.FindChild ("CharacterHitboxes").gameObject;
		AttackHitboxObject = transform.FindChild ("AttackHitboxes").gameObject;

		for(int animIndex = 0; animIndex < animationNames.Length; animIndex++)
		{
			XmlDocument doc = new XmlDocument ();
			// External entities and DTDs are not fetched while loading.
			doc.XmlResolver = null;

			string path = Application.dataPath + "/Characters/" + characterName + "/" + 
				animationNames[animIndex] + "/" + animationNames[animIndex] + ".hitbox.xml";

			Debug.Log ("Looking for hitbox file in: " + path);

			// A missing or malformed file throws here and stops loading the remaining animations.
			doc.Load (path);

			// Assumes the boxes sit under the second top-level node, after the XML declaration.
			XmlNode firstNode = doc.FirstChild;
			XmlNode pathNode = firstNode.NextSibling;

			foreach(XmlNode node in pathNode.ChildNodes)
			{
                //the color of the hitbox.
                long colorValue = long.Parse (node.Attributes.GetNamedItem ("color").Value);

                //converts it into hex. We need it in numeral form.
                string color = colorValue.ToString("X");

                //the prefix of the key :D
                string prefix = animationNames[animIndex] + "_";

                //the actual key :D
                string key = characterName + "/" + animationNames[animIndex] + "/" + prefix + node.Attributes.GetNamedItem ("frame").Value;


				/* A massive set of if..else statements building the dictionaries. 
                 * Red and yellow boxes are attack hitboxes, green boxes are character hurtboxes
                 * and blue boxes are projectile hitboxes. */

				if (color.Equals ("FF0000") || color.Equals ("FFFF0000")) 
				{
					if (attackHitboxes.ContainsKey (key)) 
					{
						// Stored colors are compared exactly later: SetHitboxes tells attack from
						// hurt boxes by them, and TakeDamage treats the yellow one as a light hit.
						attackHitboxes [key].Add (new Hitbox (new Rect (int.Parse (node.Attributes.GetNamedItem ("x").Value), int.Parse (node.Attributes.GetNamedItem ("y").Value),
							int.Parse (node.Attributes.GetNamedItem ("width").Value), int.Parse (node.Attributes.GetNamedItem ("height").Value)), new Color (1, 0, 0, .5f)));
					}
					else 
					{
						attackHitboxes.Add (key, new List<Hitbox> () { new Hitbox (new Rect (int.Parse (node.Attributes.GetNamedItem ("x").Value), int.Parse (node.Attributes.GetNamedItem ("y").Value),
							int.Parse (node.Attributes.GetNamedItem ("width").Value), int.Parse (node.Attributes.GetNamedItem ("height").Value)), new Color (1, 0, 0, .5f))});
					}
				}
				else if (color.Equals ("FF00") || color.Equals ("FF00FF00")) 
				{
					if (characterHitboxes.ContainsKey (key)) 
					{

						characterHitboxes [key].Add (new Hitbox (new Rect (int.Parse (node.Attributes.GetNamedItem ("x").Value), int.Parse (node.Attributes.GetNamedItem ("y").Value),
							int.Parse (node.Attributes.GetNamedItem ("width").Value), int.Parse (node.Attributes.GetNamedItem ("height").Value)), new Color (0, 1, 0, .5f)));
					}
					else 
					{
						
						characterHitboxes.Add (key, new List<Hitbox> () { new Hitbox (new Rect (int.Parse (node.Attributes.GetNamedItem ("x").Value), int.Parse (node.Attributes.GetNamedItem ("y").Value),
							int.Parse (node.Attributes.GetNamedItem ("width").Value), int.Parse (node.Attributes.GetNamedItem ("height").Value)), new Color (0, 1, 0, .5f))});
					}
					
				}
				else if(color.Equals ("FFFF00") || color.Equals ("FFFFFF00"))
				{
					if (attackHitboxes.ContainsKey (key)) 
					{
						attackHitboxes [key].Add (new Hitbox (new Rect (int.Parse (node.Attributes.GetNamedItem ("x").Value), int.Parse (node.Attributes.GetNamedItem ("y").Value),
							int.Parse (node.Attributes.GetNamedItem ("width").Value), int.Parse (node.Attributes.GetNamedItem ("height").Value)), new Color (1, 1, 0, .5f)));
					}
					else 
					{
						attackHitboxes.Add (key, new List<Hitbox> () { new Hitbox (new Rect (int.Parse (node.Attributes.GetNamedItem ("x").Value), int.Parse (node.Attributes.GetNamedItem ("y").Value),
							int.Parse (node.Attributes.GetNamedItem ("width").Value), int.Parse (node.Attributes.GetNamedItem ("height").Value)), new Color (1, 1, 0, .5f))});
					}
				}
				else if (color.Equals ("FF0000FF") || color.Equals ("FF"))
				{
					if (projectileHitboxes.ContainsKey (key)) 
					{
						projectileHitboxes [key].Add (new Hitbox (new Rect (int.Parse (node.Attributes.GetNamedItem ("x").Value), int.Parse (node.Attributes.GetNamedItem ("y").Value),
							int.Parse (node.Attributes.GetNamedItem ("width").Value), int.Parse (node.Attributes.GetNamedItem ("height").Value)), new Color (0, 0, 1, .5f)));
					}
					else 
					{
						projectileHitboxes.Add (key, new List<Hitbox> () { new Hitbox (new Rect (int.Parse (node.Attributes.GetNamedItem ("x").Value), int.Parse (node.Attributes.GetNamedItem ("y").Value),
							int.Parse (node.Attributes.GetNamedItem ("width").Value), int.Parse (node.Attributes.GetNamedItem ("height").Value)), new Color (0, 0, 1, .5f))});
					}
				}
				else
				{
					// Boxes of any other color are skipped.
					Debug.Log ("Unsupported color " + color);
				}

			}
		}

	}
	
	/// <summary>
    /// Everytime animation changes or the image changes, set the boxes accordingly.
    /// </summary>
	void Update ()
	{
		string animationName = string.Empty;

		//get the current animation playing.
		foreach(string name in animationNames)
		{
			// The last matching name wins. If none match, the name stays empty and no key will
			// match.
			if(anim.GetCurrentAnimatorStateInfo(0).IsName(name))
			{
				animationName = name;
			}
		}
		
        // While a smash is held, boxes and projectile spawning are frozen. This ties the
        // controller to Drunkan on the same object.
        if(!(Drunkan.SmashAttacks.Contains(gameObject.GetComponent<Drunkan>().smashing)))
        {
		    // Character boxes go first; that call also spawns projectiles.
		    SetCharacterHitboxes (characterName + "/" + animationName + "/" + renderer.sprite.name);

		    SetAttackHitboxes (characterName + "/" + animationName + "/" + renderer.sprite.name);
        }
	}

    /// <summary>
    /// Not quite sure how to explain how this works. 
    /// Basically will set a new hitbox, and check if the color is a hitbox color. 
    /// If it is, it will assign a parent based on the color, so the game knows
    /// the difference between a hurtbox and a hitbox. Unlike the xml file, colliders are
    /// places in world units, not in pixel units, which is why newBox.transform.localScale
    /// and newBox.transform.position are the weird lines of code they are.
    /// </summary>
    /// <param name="newBoxes">
    /// The list of Hitbox objects extracted from hitbox file by dictionary.
    /// </param>
	void SetHitboxes(List<Hitbox> newBoxes)
	{
		bool atk = false;

		// The type comes from the first box only. Lists always hold at least one box of one kind,
		// since each dictionary gets one kind.
		if (newBoxes [0].color == new Color (1, 1, 0, .5f) || newBoxes [0].color == new Color (1, 0, 0, .5f)) 
		{
			atk = true;
		}


		foreach (Hitbox box in newBoxes) 
		{
			GameObject newBox;

			if (!atk)
				newBox = Instantiate (emptyCharacterBox) as GameObject;
			else
				newBox = Instantiate (emptyAttackBox) as GameObject;

			newBox.AddComponent<BoxCollider2D>();

			// XML x runs from the sprite's left and y from its top, downward. Both are turned into
			// a world centre, with x mirrored when facing left.
			if(transform.localScale.x < 0)
				newBox.transform.position = new Vector2 (transform.position.x - (box.bounds.x / PixelsToUnits) - (box.bounds.width / PixelsToUnits / 2.0f) 
					- renderer.sprite.bounds.min.x,  
					(transform.position.y +
					((renderer.sprite.rect.height / PixelsToUnits) -  (box.bounds.y / PixelsToUnits)) -
					(box.bounds.height / PixelsToUnits / 2.0f))
				);
			else
				newBox.transform.position = new Vector2 (transform.position.x + (box.bounds.x / PixelsToUnits) + (box.bounds.width / PixelsToUnits / 2.0f) 
					+ renderer.sprite.bounds.min.x,  
					(transform.position.y +
						((renderer.sprite.rect.height / PixelsToUnits) -  (box.bounds.y / PixelsToUnits)) -
						(box.bounds.height / PixelsToUnits / 2.0f))
				);

			newBox.transform.localScale = new Vector2 (box.bounds.width / (100 * PixelsToUnits),box.bounds.height / (100 * PixelsToUnits));


			if (!atk)
				newBox.transform.parent = CharacterHitboxObject.transform;
			else
				newBox.transform.parent = AttackHitboxObject.transform;
			
			// Visibility is for debugging only; the collider works either way.
			newBox.renderer.enabled = enableHitboxRendering;

			// Triggers report overlaps without pushing bodies apart.
			newBox.GetComponent<BoxCollider2D> ().isTrigger = true;

			newBox.GetComponent<SpriteRenderer> ().color = box.color;
		}


	}

    /// <summary>
    /// Sets the five point hurtboxes. SetHitboxes won't touch the reserved CharacterHitboxes child.
    /// This just destroys everything under that. Then it gets the list. Then it puts
    /// the list up. If there are blue projectile hitboxes, it'll call the spawn projectile method
    /// of Drunkan.
    /// </summary>
    /// <param name="key">
    /// Built as CharacterName/AnimationName/SpriteName.
    /// </param>
	void SetCharacterHitboxes(string key)
	{
		// Destroy is deferred to the end of the frame, so old and new boxes coexist for this
		// frame.
		foreach (Transform child in CharacterHitboxObject.transform) 
		{
			Destroy(child.gameObject);
		}

		List<Hitbox> hitboxes;

		try
		{
			hitboxes = characterHitboxes[key];
		} 
		catch(KeyNotFoundException) {
			// The children are already destroyed above, so a frame with no entry has no hurtboxes,
			// and its projectile box is never read.
			return; // just return, no more hitbox changing here, just let the current state continue.
		}

		SetHitboxes (hitboxes);

        if (projectileHitboxes.ContainsKey(key))
        {
            //dirty way to get the projectiles moving horizontal and which direction.

            Hitbox projRect = projectileHitboxes[key][0];

            Vector2 projCoords = new Vector2(0, 0);

            if (transform.localScale.x < 0)
                projCoords = new Vector2(transform.position.x - (projRect.bounds.x / PixelsToUnits) - (projRect.bounds.width / PixelsToUnits / 2.0f)
                    - renderer.sprite.bounds.min.x,
                    (transform.position.y +
                    ((renderer.sprite.rect.height / PixelsToUnits) - (projRect.bounds.y / PixelsToUnits)) -
                    (projRect.bounds.height / PixelsToUnits / 2.0f))
                );
            else
                projCoords = new Vector2(transform.position.x + (projRect.bounds.x / PixelsToUnits) + (projRect.bounds.width / PixelsToUnits / 2.0f)
                    + renderer.sprite.bounds.min.x,
                    (transform.position.y +
                        ((renderer.sprite.rect.height / PixelsToUnits) - (projRect.bounds.y / PixelsToUnits)) -
                        (projRect.bounds.height / PixelsToUnits / 2.0f))
                );

            gameObject.GetComponent<Drunkan>().SpawnProjectile(projCoords);
        }
	}

    /// <summary>
    /// Just destroys all the stuff in the AttackHitboxes child,
    /// then adds stuff back in.
    /// </summary>
    /// <param name="key">
    /// Built as CharacterName/AnimationName/SpriteName.
    /// </param>
	void SetAttackHitboxes(string key)
	{
		foreach (Transform child in AttackHitboxObject.transform) 
		{
			Destroy(child.gameObject);
		}

		List<Hitbox> hitboxes;

		try
		{
			hitboxes = attackHitboxes[key];
		} 
		catch(KeyNotFoundException) {
			
			return; // just return, no more hitbox changing here, just let the current state continue.
		}

		SetHitboxes (hitboxes);
	}

}
