/// <summary>
/// Shows a story as a sequence of full-screen images, advancing one image per OK press and closing
/// after the last. image_index tracks the current position and image holds the current instance.
/// show_image slides the previous instance out and destroys it when its tween ends, then builds the
/// next one from a prefab, using a texture named by the images list. The images list must hold at
/// least one name before the children are shown.
/// </summary>
[System.Serializable]
public class PuzzleStoryOverlay : PuzzleOverlayBase
{
    public string storyName;
    public Boo.Lang.List images;
    protected UILabel title_label;
    protected UnityEngine.GameObject image;
    protected UnityEngine.GameObject image_prefab;
    protected int image_index;

    public PuzzleStoryOverlay()
    {
    }

    public override void Awake()
    {
        base.Awake();
        // Loaded once here and instantiated for every image shown.
        image_prefab = (UnityEngine.GameObject)UnityEngine.Resources.Load("menu/prefab/PuzzleStoryOverlayImage");
        title_label = title.GetComponent<UILabel>();
    }

    public override void Prepare()
    {
        base.Prepare();
        if (!(storyName == null))
        {
            // The title keeps whatever the prefab set unless StoryName was called.
            title_label.text = storyName;
        }
    }

    public override void show_children(bool animated)
    {
        // Shows the image that image_index points at, which is 0 on the first show.
        show_image(image_index);
        show_close(animated, 0.55f).LabelText(I18NModule.Localize("OK")).ClickHandler(CompilerGenerated.CellClickHandlerAdapter.Adapt(new CompilerGenerated.VoidCallback(ok_click_handler)));
    }

    public override void hide_children(bool animated)
    {
        // Fades the current image to alpha 0 over 0.3 s, after a 0.04 s delay.
        MenuMonoBehaviour.Animate(MenuMonoBehaviour.Delay(MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.FromA(MenuMonoBehaviour.TweenA(image, 0.3f, 0), 1f)), 0.04f), animated);
        hide_close(animated, 0.05f);
    }

    public void ok_click_handler()
    {
        // With three images, the presses move the index to 1 and then 2. The third press reaches
        // 3, which equals Count, so the overlay closes.
        image_index = checked(image_index + 1);
        if (image_index >= ((System.Collections.ICollection)images).Count)
        {
            Close();
        }
        else
        {
            show_image(image_index);
        }
    }

    public void show_image(int index)
    {
        // The holder keeps the outgoing instance, because image is overwritten below and the
        // destroy callback must still find the old object.
        PuzzleStoryOverlay.ImageHolder holder = new PuzzleStoryOverlay.ImageHolder();
        holder.Image = image;
        if (!(holder.Image == null))
        {
            // The old image slides from x 0 to -640 over 0.4 s and is destroyed when the tween
            // finishes.
            MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseInOutSine(MenuMonoBehaviour.FromX(MenuMonoBehaviour.TweenX(holder.Image, 0.4f, -640f), 0)), true, new CompilerGenerated.VoidCallback(new PuzzleStoryOverlay.ImageDestroyer(holder).Invoke));
        }
        image = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(image_prefab);
        image.transform.parent = this.transform;
        image.transform.localPosition = UnityEngine.Vector3.zero;
        image.transform.localScale = UnityEngine.Vector3.one;
        // The texture path is menu/texture/story/ followed by the list entry at index.
        image.GetComponent<UITexture>().mainTexture = (UnityEngine.Texture)MenuMonoBehaviour.LoadResource(new System.Text.StringBuilder("menu/texture/story/").Append(((Boo.Lang.List<object>)images)[index]).ToString());
        // The first image fades in after a 0.4 s delay. Later images slide in from x 640 while the
        // previous one leaves.
        if (holder.Image == null)
        {
            MenuMonoBehaviour.Delay(MenuMonoBehaviour.EaseInOutSine(MenuMonoBehaviour.FromA(MenuMonoBehaviour.TweenA(image, 0.4f, 1f), 0)), 0.4f);
        }
        else
        {
            MenuMonoBehaviour.EaseInOutSine(MenuMonoBehaviour.FromX(MenuMonoBehaviour.TweenX(image, 0.4f, 0), 640f));
        }
    }

    public PuzzleStoryOverlay StoryName(string s)
    {
        storyName = s;
        return this;
    }

    public PuzzleStoryOverlay Images(Boo.Lang.List i)
    {
        images = i;
        return this;
    }

    [System.Serializable]
    internal class ImageHolder
    {
        internal UnityEngine.GameObject Image;

        public ImageHolder()
        {
        }
    }

    [System.Serializable]
    internal class ImageDestroyer
    {
        internal PuzzleStoryOverlay.ImageHolder Holder;

        public ImageDestroyer(PuzzleStoryOverlay.ImageHolder holder)
        {
            Holder = holder;
        }

        public void Invoke()
        {
            // Destroys the instance captured when the slide-out began, not whatever image
            // currently holds.
            UnityEngine.Object.Destroy(Holder.Image);
        }
    }
}
