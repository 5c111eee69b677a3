/// <summary>
/// The journey stage list, used either to choose a stage or, in progress mode, as a short animation
/// that cannot be interacted with. Prepare adds one cell per master stage after entry 0 and scrolls
/// so the player's stage is in view. make decides each cell's type and state from Player.stage and
/// Player.maxStage. In progress mode, taps are disabled, the newly cleared and newly unlocked
/// stages play their effects, Update eases the scroll toward the next stage, and do_close closes
/// after 3 s. Otherwise, tapping a cell runs a StageEntryHandler that confirms a stage move.
/// </summary>
[System.Serializable]
public class StageSelectOverlay : OverlayBase
{
    /// <summary>
    /// Set by ProgressMode. Prepare reads it, so ProgressMode must be called first.
    /// </summary>
    protected bool is_progress_mode;
    /// <summary>
    /// The progress-mode scroll target: the player's scroll offset plus the scaled height of stage
    /// maxStage + 1.
    /// </summary>
    protected float progress_scroll;
    protected float progress_dt;
    protected bool to_be_close;

    public StageSelectOverlay()
    {
    }

    public override void Prepare()
    {
        header(make_label(I18NModule.Localize("JOURNEY")));
        float result_scroll = 0;
        foreach (object[] entry in Boo.Lang.Builtins.enumerate((object)GameEnv.masterStages))
        {
            int i = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(entry[0]);
            object value = entry[1];
            if (!(value is Boo.Lang.Hash))
            {
                value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(Boo.Lang.Hash));
            }
            Boo.Lang.Hash stage = (Boo.Lang.Hash)value;
            // Entry 0 of masterStages is skipped, so the first cell is stage 1.
            if (i > 0)
            {
                StageSelectCell cell;
                @add(cell = make(i, stage));
                // Only stages 5 through Player.stage add to the offset. For example, if stages 5,
                // 6 and 7 have heights 1, 1 and 2 and Player.stage is 7, the offset is 4, applied
                // as a scroll of 512.
                if (i > 4 && i <= Player.stage)
                {
                    result_scroll += cell.cellHeight;
                }
                if (is_progress_mode && i == Player.maxStage + 1)
                {
                    progress_scroll += cell.cellHeight * 128f;
                }
            }
        }
        if (!is_progress_mode)
        {
            footer(make_close());
        }
        // Scrolls only when there is an offset, so for a player at stage 4 or below, scrollAmount
        // is left untouched.
        if (!(result_scroll <= 0))
        {
            scrollAmount = result_scroll * 128f;
            layout(false);
        }
        if (is_progress_mode)
        {
            progress_scroll += result_scroll * 128f;
            // Unity's Invoke calls do_close by name after 3 seconds.
            Invoke("do_close", 3f);
        }
    }

    public StageSelectCell make(int stage_number, Boo.Lang.Hash stage)
    {
        StageSelectContext context = new StageSelectContext();
        context.StageNumber = stage_number;
        // For example, with maxStage 5 and Player.stage 3, stage 3 is current and cleared, stage 5
        // is reachable but not cleared, and stage 6 is locked.
        context.IsReachable = context.StageNumber <= Player.maxStage;
        bool cleared = context.StageNumber < Player.maxStage;
        bool current = context.StageNumber == Player.stage;
        StageSelectCell result;
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(((System.Collections.Hashtable)stage)["is_boss"]))
        {
            result = make<StageSelectBossCell>().Stage(stage);
        }
        else
        {
            result = make<StageSelectNormalCell>();
        }
        result.StageNumber(context.StageNumber).Locked(!context.IsReachable).Cleared(cleared).Current(current);
        if (is_progress_mode)
        {
            // Progress mode only shows effects. Taps are disabled, stage maxStage plays its clear
            // effect and stage maxStage + 1 plays its unlock effect.
            MenuMonoBehaviour.AsButton(result.gameObject).touchEnabled = false;
            if (context.StageNumber == Player.maxStage)
            {
                result.ClearEffect();
            }
            if (context.StageNumber == Player.maxStage + 1)
            {
                result.UnlockEffect();
            }
        }
        else
        {
            // When the cell is tapped, StageEntryHandler compares StageNumber with Player.stage at
            // that moment, but uses the reachability captured here.
            result.ClickHandler(CompilerGenerated.CellClickHandlerAdapter.Adapt(new CompilerGenerated.VoidCallback(new StageEntryHandler(context).Invoke)));
        }
        return result;
    }

    public void do_close()
    {
        // Set before Close so that Update stops scrolling.
        to_be_close = true;
        Close();
    }

    public override void Update()
    {
        base.Update();
        if (is_progress_mode && !to_be_close)
        {
            progress_dt += UnityEngine.Time.deltaTime;
            if (progress_dt >= 1.45f)
            {
                // After 1.45 s, each frame closes 28% of the remaining distance. For example,
                // moving from 512 toward 768, one frame reaches 583.68.
                scrollAmount = scrollAmount + (progress_scroll - scrollAmount) * 0.28f;
                layout(false);
            }
        }
    }

    public StageSelectOverlay ProgressMode()
    {
        is_progress_mode = true;
        return this;
    }

    [System.Serializable]
    internal class StageSelectContext
    {
        internal bool IsReachable;
        internal int StageNumber;

        public StageSelectContext()
        {
        }
    }

    [System.Serializable]
    internal class ResetConfirmHandler
    {
        internal StageSelectContext Context;

        public ResetConfirmHandler(StageSelectContext context)
        {
            Context = context;
        }

        public void Invoke(ConfirmOverlay o, bool positive)
        {
            // Only a positive answer resets to the chosen stage and loads the AutoLogin scene. The
            // confirm overlay closes either way.
            if (positive)
            {
                Player.ResetStage(Context.StageNumber);
                UnityEngine.Application.LoadLevel("AutoLogin");
            }
            o.Close();
        }
    }

    [System.Serializable]
    internal class StageEntryHandler
    {
        internal StageSelectContext Context;

        public StageEntryHandler(StageSelectContext context)
        {
            Context = context;
        }

        public void Invoke()
        {
            // The current-stage check comes first, so it takes priority over reachability.
            if (Context.StageNumber == Player.stage)
            {
                MenuMonoBehaviour.PresentMessage(I18NModule.Localize("You are here."));
            }
            else if (Context.IsReachable)
            {
                MenuMonoBehaviour.PresentConfirm(I18NModule.Localize("Are you sure to want to go to Stage %0?\n\n*Tiles will be reset.", new object[] { Context.StageNumber.ToString() })).ConfirmHandler(new CompilerGenerated.ConfirmResultHandler(new ResetConfirmHandler(Context).Invoke));
            }
            else
            {
                MenuMonoBehaviour.PresentMessage(I18NModule.Localize("Stage %0 is locked.", new object[] { Context.StageNumber.ToString() }));
            }
        }
    }
}
