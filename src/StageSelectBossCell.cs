/// <summary>
/// A stage-select row for a boss stage, two units tall. It shows the monster's sprite and localized
/// name, plus a turn record with rank when the stage has a leader board. Awake gathers the child
/// widgets and reapplies any stage already set, and the stage setter fills the widgets from the
/// stage hash. Locking dims the sprite and hides the name and rank, and UnlockEffect fades them
/// back in.
/// </summary>
[System.Serializable]
public class StageSelectBossCell : StageSelectCell
{
    protected Boo.Lang.Hash stage_value;
    protected UISprite image_sprite;
    protected UnityEngine.GameObject name_g;
    protected UILabel name_label;
    protected UnityEngine.GameObject rank_g;
    protected UILabel rank_label;
    protected bool turn_record_active;
    protected UnityEngine.SocialPlatforms.ILeaderboard turn_record_lb;

    public StageSelectBossCell()
    {
    }

    public override float cellHeight
    {
        get
        {
            // StageSelectOverlay multiplies cell heights by 128 when scrolling, so this row adds
            // 256.
            return 2f;
        }
    }

    public Boo.Lang.Hash stage
    {
        get
        {
            return stage_value;
        }
        set
        {
            // A null stage is stored without touching the widgets. A non-null stage needs the
            // widgets that Awake finds.
            stage_value = value;
            if ((object)stage_value != null)
            {
                object monster = ((System.Collections.Hashtable)stage_value)["monster"];
                if (!(monster is string))
                {
                    monster = Boo.Lang.Runtime.RuntimeServices.Coerce(monster, typeof(string));
                }
                name = (string)monster;
                object leader_board_id = ((System.Collections.Hashtable)stage_value)["leader_board_id"];
                // The sprite name replaces spaces with underscores; for example, a monster named
                // Dark Knight gives character_Dark_Knight.
                image_sprite.spriteName = Boo.Lang.Runtime.RuntimeServices.op_Addition("character_", name.Replace(" ", "_"));
                name_label.text = I18NModule.Localize(name);
                // Any truthy leader_board_id turns on the turn record that Update shows. A missing
                // id leaves it off.
                if (Boo.Lang.Runtime.RuntimeServices.ToBool(leader_board_id))
                {
                    turn_record_active = true;
                    load_rank();
                }
            }
        }
    }

    public override void Awake()
    {
        base.Awake();
        image_sprite = GetChild("Image").GetComponent<UISprite>();
        name_g = GetChild("Name");
        name_label = name_g.GetComponent<UILabel>();
        rank_g = GetChild("TurnRecord");
        rank_label = rank_g.GetComponent<UILabel>();
        // Cleared so the row shows no record until Update has a valid rank.
        rank_label.text = string.Empty;
        Stage(stage);
    }

    public void Update()
    {
        if (turn_record_active && (object)turn_record_lb != null)
        {
            int rank = turn_record_lb.localUserScore.rank;
            long score = turn_record_lb.localUserScore.value;
            // Shows nothing until both rank and score are positive. For example, score 12345 at
            // rank 7 reads Turn 12,345 (#7).
            if (rank > 0 && score > 0L)
            {
                rank_label.text = I18NModule.Localize("Turn %0 (#%1)", new object[] 
				{
					Boo.Lang.Runtime.RuntimeServices.op_Modulus("{0:#,0}", (System.Collections.IEnumerable)new long[]
					{
						score
					}), 
					Boo.Lang.Runtime.RuntimeServices.op_Modulus("{0:#,0}", (System.Collections.IEnumerable)new int[]
					{
						rank
					})
				});
            }
        }
    }

    public void load_rank()
    {
    }

    public override int active_color()
    {
        return 16764989;
    }

    public override StageSelectCell Locked(bool b)
    {
        base.Locked(b);
        // Only locking changes these widgets. Locked(false) leaves them as they are, and
        // UnlockEffect restores them.
        if (b)
        {
            image_sprite.alpha = 0.1f;
            MenuMonoBehaviour.SetWidgetActive(name_g, false);
            MenuMonoBehaviour.SetWidgetActive(rank_g, false);
        }
        return this;
    }

    public override void UnlockEffect()
    {
        base.UnlockEffect();
        MenuMonoBehaviour.SetWidgetActive(name_g, true);
        MenuMonoBehaviour.EaseOutCubic(MenuMonoBehaviour.Delay(MenuMonoBehaviour.FromA(MenuMonoBehaviour.TweenA(name_g, 0.8f, 1f), 0), base_effect_delay() + 0.5f));
        // The sprite fades from its current alpha to 1, starting 0.5 s after the base effect
        // delay. After locking, that starting alpha is 0.1.
        MenuMonoBehaviour.EaseOutCubic(MenuMonoBehaviour.Delay(MenuMonoBehaviour.TweenA(image_sprite.gameObject, 0.8f, 1f), base_effect_delay() + 0.5f));
    }

    public StageSelectBossCell Stage(Boo.Lang.Hash s)
    {
        stage = s;
        return this;
    }
}
