/*
 * Animated overlay that shows one unit's image, localized name, comment and up to three weapon
 * slot markers. Callers chain Master, UseMoving and FirstPosition before the overlay is prepared
 * and shown. Awake caches the child objects, Prepare fills them from the master and the player's
 * weapon slots, and show_builtins and hide_builtins schedule the entrance and exit tweens. When
 * moving is enabled, the image starts at firstPosition with a random kick, and Update springs it
 * toward destination() each frame until it settles.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;


[Serializable]
public class PuzzleUnitOverlay : PuzzleOverlayBase
{
    public UnitMaster master;
	public bool useMoving;
	public Vector3 firstPosition;
	
	protected GameObject unit_image;
	protected GameObject unit_name;
	protected GameObject unit_comment;
	/// <summary>
	/// Holds the three weapon marker objects in slot order, so index i lines up with the player's
	/// slot i in Prepare.
	/// </summary>
	protected List weapons;
	protected UITexture unit_image_texture;
	protected UILabel unit_name_label;
	protected UILabel unit_comment_label;
	protected float elapsed_time;
	protected Vector3 velocity;
	protected Vector3 force;
	protected bool goal;
	
	public PuzzleUnitOverlay() 
	{
		useMoving = true;
		velocity = Vector3.zero;
		force = Vector3.zero;
	}
	
	public override void Awake()
	{
		base.Awake();
		
		unit_image = GetChild("UnitImage");
		unit_image_texture = unit_image.GetComponent<UITexture>();
		unit_name = GetChild("UnitName");
		unit_name_label = unit_name.GetComponent<UILabel>();
		unit_comment = GetChild("UnitComment");
		unit_comment_label = unit_comment.GetComponent<UILabel>();
		weapons = new List { GetChild("Weapon_0"), GetChild("Weapon_1"), GetChild("Weapon_2") };
	}
	
    public virtual string comment
	{
		get
		{
			return master.localizedComment;
		}
	}
	
	public override void Prepare()
	{
		unit_name_label.text = master.localizedName;
		unit_comment_label.text = comment;
		// Textures are looked up by the master's name, and with no master the texture is cleared.
		unit_image_texture.mainTexture = master == null ? null : LoadCharacterTexture(master.name);
		// A missing entry gives null slots, and every marker then falls to the default sprite
		// below.
		List slots = Player.weapons[master.name] as List;
		for (int i = 0; i < this.weapons.Count; i++)
		{
			GameObject weapon = this.weapons[i] as GameObject;
			if (!(weapon == null))
			{
				// A slot counts as equipped only when its value is positive; an absent index or
				// null list counts as 0, and the marker is switched to the base sprite.
				if (!((slots == null || i >= slots.Count ? 0 : RuntimeServices.UnboxInt32(slots[i])) > 0))
				{
					weapon.GetComponent<UISprite>().spriteName = "mark_equip_base";
				}
			}
		}
	}
	
	public virtual float baseDelay
	{
		get
		{
			return 0.5f;
		}
	}
	
	public override float titleDelay
	{
		get
		{
			// With the default baseDelay of 0.5 the title appears at 0.8 s, just before the name
			// fades in at 0.82 s.
			return baseDelay + 0.3f;
		}
	}
	
	public override float backgroundDelay
	{
		get
		{
			return baseDelay;
		}
	}
	
	public override void show_builtins(bool animated)
	{
		base.show_builtins(animated);
		// The random force is set before the image is placed, so the first Update frame already
		// carries the kick away from firstPosition.
		if (useMoving)
		{
			force = random_force();
			unit_image.transform.localPosition = firstPosition;
			Animate(EaseOutBack(FromR(TweenR(unit_image, 0.8f, 0), RandomAbs(405f, 450f))), animated);
		}
		else
		{
			// Without moving, the image starts exactly at the destination, so the first Update
			// finds zero distance and sets goal at once.
			unit_image.transform.localPosition = destination();
		}
		unit_image.transform.localScale = Vector3.zero;
		Animate(EaseOutBack(FromS(TweenS(unit_image, 0.4f, 1f), 0)), animated);
		Animate(EaseOutSine(Delay(FromA(TweenA(unit_name, 0.4f, 1f), 0), baseDelay + 0.32f)), animated);
		// Slides the name up 20 units into its resting y while it fades in.
		Animate(EaseInOutSine(Delay(FromY(TweenY(unit_name, 0.4f, unit_name.transform.localPosition.y), unit_name.transform.localPosition.y - 20), baseDelay + 0.32f)), animated);
		Animate(EaseOutSine(Delay(FromA(TweenA(unit_comment, 0.4f, 1f), 0), baseDelay + 0.33f)), animated);
		foreach (GameObject weapon in weapons)
		{
			if (!(weapon == null))
			{
				Animate(EaseOutSine(Delay(FromA(TweenA(weapon, 0.4f, 1f), 0), baseDelay + 0.45f)), animated);
			}
		}
	}
	
	public override void hide_builtins(bool animated)
	{
		base.hide_builtins(animated);
		Animate(EaseInBack(TweenS(unit_image, 0.3f, 0f)), animated);
		Animate(Delay(EaseOutSine(FromA(TweenA(unit_name, 0.3f, 0), 1f)), 0.04f), animated);
		Animate(Delay(EaseOutSine(FromA(TweenA(unit_comment, 0.3f, 0), 1f)), 0.06f), animated);
		foreach (GameObject weapon in weapons)
		{
			if (!(weapon == null))
			{
				Animate(EaseOutSine(Delay(FromA(TweenA(weapon, 0.3f, 0), 1f), 0.06f)), animated);
			}
		}
	}
	
	public virtual Vector3 random_force()
	{
		// Picks a uniformly random direction with a magnitude between 40 and 90 units.
		float rad = UnityEngine.Random.Range(0f, 2 * Mathf.PI);
		float scale = UnityEngine.Random.Range(40f, 90f);
		float wx = scale * Mathf.Cos(rad);
		float wy = scale * Mathf.Sin(rad);
		return new Vector3(wx, wy, 0f);
	}
	
	public override void Update()
	{
		float dt = Time.deltaTime;
		elapsed_time += dt;
		if (!(goal))
		{
			Vector3 p = destination();
			Vector3 f = Vector3.zero;
			f += force;
			// The kick decays by 0.7 per frame, so its total push is about force / 0.3. A
			// magnitude of 60 moves the image roughly 200 units in all.
			force *= 0.7f;
			// The velocity eases toward 15% of the remaining offset at a rate of 9·dt. At 60 fps
			// (dt ≈ 0.0167) it closes about 15% of that gap each frame.
			velocity += ((p - unit_image.transform.localPosition) * 0.15f - velocity) * 0.3f * 30.0f * dt;
			f += velocity;
			unit_image.transform.localPosition = unit_image.transform.localPosition + f;
			// Once within 0.3 units, the image snaps to the target and stops being simulated.
			if (!((p - unit_image.transform.localPosition).magnitude >= 0.3f))
			{
				goal = true;
				unit_image.transform.localPosition = p;
			}
		}
	}
	
	public virtual Vector3 destination()
	{
		return new Vector3(-152f, 97f, 0f);
	}
	
	/// <summary>
	/// Fluent setters return this so the presenting code can chain them in one expression.
	/// </summary>
	public PuzzleUnitOverlay Master(UnitMaster m)
	{
		master = m;
		return this;
	}
	
	public PuzzleUnitOverlay UseMoving(bool m)
	{
		useMoving = m;
		return this;
	}
	
	public PuzzleUnitOverlay FirstPosition(Vector3 fp)
	{
		firstPosition = fp;
		return this;
	}
	
}
