/*
 * Drives placement of a new object in the custom level editor. While
 * CustomLevelManager.draggingObjectBt is set, Update hides this renderer and shows the spawn
 * object's renderer. It glides the object toward the world point at the screen centre and tints it
 * red when any ObjectToReposition found at enable time is within 2 units. It then derives
 * illegalPlacement from this renderer. YesButtonClicked reparents the object and, when placement
 * is legal, applies menu levels, places, saves and counts the object and sets its aiming state.
 * NoButtonClicked destroys the spawn object. Both paths close the confirm menu and end dragging.
 */
using System;
using System.Reflection;
using TMPro;
using UnityEngine;

public class ObjectToPlace : MonoBehaviour
{
	private void Awake()
	{
		this.spriteRenderer = base.GetComponent<SpriteRenderer>();
		this.customLevelManager = UnityEngine.Object.FindObjectOfType<CustomLevelManager>();
		this.gameManager = UnityEngine.Object.FindObjectOfType<GameManager>();
		// The object to spawn is this placeable itself, as its prefab names it.
		this.objectToSpawnClone = this.objectToSpawn;
	}

	private void OnEnable()
	{
		// The tutorial is told only on the custom level screen and only when the current level's
		// tutorial record reports this step; otherwise customLevelTutorialManager keeps its
		// earlier value.
		if (CustomLevelContinueManager.CurrentCustomLevel.tutorialPlayingDb.CheckObjectPlacedDm() && NavigationManager.currentScreen == Screen.CustomLevel)
		{
			this.customLevelTutorialManager = UnityEngine.Object.FindObjectOfType<CustomLevelTutorialManager>();
			this.customLevelTutorialManager.OnObjectPlacementStarted();
		}
		// This list is a snapshot taken on enable; objects placed while this component stays
		// enabled are not in the distance check.
		this.placedObjects = UnityEngine.Object.FindObjectsOfType<ObjectToReposition>();
	}

	private void OnDisable()
	{
		// A spawn object without its own SpriteRenderer uses the one on its first child, which
		// must exist; this fallback repeats wherever the tint or visibility changes.
		if (this.objectToSpawnClone.GetComponent<SpriteRenderer>() == null)
		{
			this.objectToSpawnClone.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.white;
		}
		else
		{
			this.objectToSpawnClone.GetComponent<SpriteRenderer>().color = Color.white;
		}
		// Disabling always ends dragging and closes the confirm menu, whichever button was
		// pressed, if any.
		this.customLevelManager.draggingObjectBt = false;
		NavigationManager.CloseConfirmPositionMenu();
	}

	private void Update()
	{
		if (this.spriteRenderer != null && this.customLevelManager.draggingObjectBt)
		{
			if (this.spriteRenderer.enabled)
			{
				this.spriteRenderer.enabled = false;
			}
			if (this.objectToSpawnClone.GetComponent<SpriteRenderer>() == null)
			{
				this.objectToSpawnClone.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			}
			else
			{
				this.objectToSpawnClone.GetComponent<SpriteRenderer>().enabled = true;
			}
			if (this.spriteRenderer.transform.parent != null)
			{
				// Detaching from the parent means a moving parent no longer carries the object
				// while it is dragged.
				this.spriteRenderer.transform.SetParent(null);
			}
			// Assigning a Vector2 sets z to 0; at 20 units per second and 60 fps the object moves
			// at most about 0.33 units per frame toward the screen centre.
			this.spriteRenderer.transform.position = Vector2.MoveTowards(this.spriteRenderer.transform.position, new Vector2(Camera.main.ScreenToWorldPoint(new Vector3(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2, 0f)).x, Camera.main.ScreenToWorldPoint(new Vector3(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2, 0f)).y), 20f * Time.deltaTime);
			// The tint is reset to white every frame before the distance check, so red lasts only
			// while a placed object stays within range.
			if (this.objectToSpawnClone.GetComponent<SpriteRenderer>() == null)
			{
				this.objectToSpawnClone.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.white;
			}
			else
			{
				this.objectToSpawnClone.GetComponent<SpriteRenderer>().color = Color.white;
			}
			if (this.placedObjects.Length > 0)
			{
				// Starting from float.MaxValue, any placed object lowers the minimum; for example,
				// distances of 3.5 and 1.2 leave 1.2, which is below 2 and turns the tint red.
				float nearest = float.MaxValue;
				foreach (ObjectToReposition objectToReposition in this.placedObjects)
				{
					if (Vector3.Distance(base.transform.position, objectToReposition.transform.position) < nearest)
					{
						nearest = Vector3.Distance(base.transform.position, objectToReposition.transform.position);
					}
				}
				if (nearest < 2f)
				{
					if (this.objectToSpawnClone.GetComponent<SpriteRenderer>() == null)
					{
						this.objectToSpawnClone.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.red;
					}
					else
					{
						this.objectToSpawnClone.GetComponent<SpriteRenderer>().color = Color.red;
					}
				}
			}
		}
		// Placement is illegal while this renderer is hidden or tinted red, too close to a placed
		// object.
		if (!this.spriteRenderer.enabled || this.spriteRenderer.color == Color.red)
		{
			this.illegalPlacement = true;
		}
		else
		{
			this.illegalPlacement = false;
		}
	}

	public void YesButtonClicked()
	{
		if (CustomLevelContinueManager.CurrentCustomLevel.tutorialPlayingDb.CheckObjectPlacedDm() && NavigationManager.currentScreen == Screen.CustomLevel)
		{
			this.customLevelTutorialManager = UnityEngine.Object.FindObjectOfType<CustomLevelTutorialManager>();
			this.customLevelTutorialManager.OnObjectPlacementConfirmed();
		}
		// Reparenting, ending the drag and setting ready happen whether or not the placement is
		// legal.
		this.spriteRenderer.transform.SetParent(this.objectToSpawn.transform.parent);
		this.customLevelManager.draggingObjectBt = false;
		this.customLevelManager.ready = true;
		// An illegal placement skips everything below, so nothing is placed, saved or counted, but
		// the confirm menu still closes.
		if (!this.illegalPlacement)
		{
			// Each building type takes its level from a static value on its menu; Smith and Bunker
			// also refresh their sprites to that level here, while HQBarrack does not.
			if (this.objectToSpawnClone.GetComponent<HQBarrack>() != null)
			{
				this.objectToSpawnClone.GetComponent<HQBarrack>().barrackLvl = HQBarracksMenuUI.newBarrackLevel;
			}
			if (this.objectToSpawnClone.GetComponent<Smith>() != null)
			{
				this.objectToSpawnClone.GetComponent<Smith>().smithLevel = SmithyMenuUI.smithyLevel;
				this.objectToSpawnClone.GetComponent<Smith>().ChangeImageSprites(this.objectToSpawnClone.GetComponent<Smith>().smithLevel);
			}
			if (this.objectToSpawnClone.GetComponent<Bunker>() != null)
			{
				this.objectToSpawnClone.GetComponent<Bunker>().bunkerLvl = BunkerMenuUI.newBunkerLevel;
				this.objectToSpawnClone.GetComponent<Bunker>().ChangeImageSprites(this.objectToSpawnClone.GetComponent<Bunker>().bunkerLvl);
			}
			// Placing, saving and tint reset all use the renderer's transform, which is the one
			// the drag moved, and the save keys the position by that transform's name.
			this.customLevelManager.PlaceObjectAt(this.spriteRenderer.transform.position);
			if (this.objectToSpawnClone.GetComponent<SpriteRenderer>() == null)
			{
				this.objectToSpawnClone.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.white;
			}
			else
			{
				this.objectToSpawnClone.GetComponent<SpriteRenderer>().color = Color.white;
			}
			this.customLevelManager.RefreshPlacedObjects();
			this.customLevelManager.SaveObjectPosition(this.spriteRenderer.transform.position.x, this.spriteRenderer.transform.position.y, this.spriteRenderer.transform.name);
			if (this.objectToSpawnClone.GetComponent<HQBarrack>() != null)
			{
				// Barrack and smith levels get their own save calls; for a bunker only its count
				// is updated below.
				this.customLevelManager.SaveBarrackLevel();
			}
			if (this.objectToSpawnClone.GetComponent<Smith>() != null)
			{
				this.customLevelManager.SaveSmithLevel();
			}
			// The wrong-side hint is hidden only for x at or below 0 and only when a tutorial
			// manager was found earlier, on enable or in this click.
			if (this.spriteRenderer.transform.position.x <= 0f && this.customLevelTutorialManager != null)
			{
				this.customLevelTutorialManager.ShowWrongSideHint(false);
			}
			if (this.objectToSpawnClone.GetComponent<HQBarrack>() != null)
			{
				this.customLevelManager.UpdateBarrackCount();
			}
			if (this.objectToSpawnClone.GetComponent<Smith>() != null)
			{
				this.customLevelManager.UpdateSmithCount();
			}
			if (this.objectToSpawnClone.GetComponent<Bunker>() != null)
			{
				this.customLevelManager.UpdateBunkerCount();
			}
			// Aiming is read by reflection: the private field aobcobj must hold a
			// PlayerDataHandler and myAnimator must be a public instance field, otherwise the
			// lookups return null and these calls throw. Shooting is tested first, so an object
			// with both components updates only its Shooting animator.
			if (this.objectToSpawnClone.GetComponent<Shooting>() != null)
			{
				FieldInfo field = this.objectToSpawnClone.GetComponent<Shooting>().GetType().GetField("aobcobj", BindingFlags.Instance | BindingFlags.NonPublic);
				// isAiming simply mirrors IsAimingEnabled, set when it is true and cleared when it
				// is false.
				if (((PlayerDataHandler)field.GetValue(this.objectToSpawnClone.GetComponent<Shooting>())).IsAimingEnabled())
				{
					((Animator)this.objectToSpawnClone.GetComponent<Shooting>().GetType().GetField("myAnimator", BindingFlags.Instance | BindingFlags.Public).GetValue(this.objectToSpawnClone.GetComponent<Shooting>())).SetBool("isAiming", true);
				}
				else
				{
					((Animator)this.objectToSpawnClone.GetComponent<Shooting>().GetType().GetField("myAnimator", BindingFlags.Instance | BindingFlags.Public).GetValue(this.objectToSpawnClone.GetComponent<Shooting>())).SetBool("isAiming", false);
				}
			}
			else if (this.objectToSpawnClone.GetComponent<FlamethrowerShooting>() != null)
			{
				FieldInfo field = this.objectToSpawnClone.GetComponent<FlamethrowerShooting>().GetType().GetField("aobcobj", BindingFlags.Instance | BindingFlags.NonPublic);
				if (((PlayerDataHandler)field.GetValue(this.objectToSpawnClone.GetComponent<FlamethrowerShooting>())).IsAimingEnabled())
				{
					((Animator)this.objectToSpawnClone.GetComponent<FlamethrowerShooting>().GetType().GetField("myAnimator", BindingFlags.Instance | BindingFlags.Public).GetValue(this.objectToSpawnClone.GetComponent<FlamethrowerShooting>())).SetBool("isAiming", true);
				}
				else
				{
					((Animator)this.objectToSpawnClone.GetComponent<FlamethrowerShooting>().GetType().GetField("myAnimator", BindingFlags.Instance | BindingFlags.Public).GetValue(this.objectToSpawnClone.GetComponent<FlamethrowerShooting>())).SetBool("isAiming", false);
				}
			}
		}
		NavigationManager.CloseConfirmPositionMenu();
	}

	public void NoButtonClicked()
	{
		// Unity removes the object at the end of the frame; the menu closes and dragging ends even
		// when there was nothing to destroy.
		if (this.objectToSpawnClone != null)
		{
			UnityEngine.Object.Destroy(this.objectToSpawnClone);
		}
		NavigationManager.CloseConfirmPositionMenu();
		this.customLevelManager.draggingObjectBt = false;
	}

	public GameObject objectToSpawn;

	private GameObject objectToSpawnClone;

	private SpriteRenderer spriteRenderer;

	private float startPosX;

	private float startPosY;

	private CustomLevelManager customLevelManager;

	private GameManager gameManager;

	private LayerMask layerMask;

	/// <summary>
	/// Recomputed at the end of every Update, so YesButtonClicked sees the value from the most
	/// recent frame.
	/// </summary>
	private bool illegalPlacement;

	private CustomLevelTutorialManager customLevelTutorialManager;

	private ObjectToReposition[] placedObjects;
}
