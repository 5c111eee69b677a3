/*
 * Animates one flying fragment sprite. Initialize gives it a random launch velocity, spin, scale
 * and a colour drawn from a palette chosen by name. It then chains colour tweens: a flash to a
 * lighter tint, back to the base colour, then a fade to a grey shadow. Update applies gravity each
 * frame, lets the piece bounce once off BOUNCE_LINE keeping 30% of its vertical speed, and
 * destroys it below y = -600. PieceColors carries the three colours worked out in Initialize to
 * the tween factories, and each factory builds the next tween when the one before it ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class BrokenMonsterPiece : MenuMonoBehaviour {
    /// <summary>
    /// Local y where a falling piece bounces; the static constructor sets it to -568, above the
    /// -600 destroy line.
    /// </summary>
    [System.NonSerialized]
    public static int BOUNCE_LINE;
    
    /// <summary>
    /// Palette used when `name` has no entry in COLORS.
    /// </summary>
    [System.NonSerialized]
    public static List DEFAULT_COLORS;
    
    /// <summary>
    /// Maps a name to a list of packed colour integers for RGB; lookup is by the exact key string
    /// stored in the static constructor, spaces included.
    /// </summary>
    [System.NonSerialized]
    public static Hash COLORS;
    
    /// <summary>
    /// Local units per second; Update adds gravity to it and flips its y on the bounce.
    /// </summary>
    protected Vector3 velocity;
    
    /// <summary>
    /// Z angle in degrees, applied each frame and changed in step with horizontal speed.
    /// </summary>
    protected float rotation;
    
    /// <summary>
    /// Limits each piece to a single bounce.
    /// </summary>
    protected bool bounced;
    
    public void Initialize(Vector3 p, string name) {
        List colors;
        float bright;
        BrokenMonsterPiece.PieceColors pieceColors = new BrokenMonsterPiece.PieceColors();
        // Horizontal speed is 50 to 500 with a random sign, and vertical speed is 50 to 650
        // upward, so pieces spread both ways and rise before they fall.
        this.velocity = new Vector3(UnityEngine.Random.Range(50f, 500f) * (UnityEngine.Random.Range(0f, 1f) >= 0.5f ? 1f : -1f), UnityEngine.Random.Range(50f, 650f), 0f);
        this.rotation = UnityEngine.Random.Range(0f, 360f);
        this.transform.localPosition = p;
        // x and y scale are drawn separately, so pieces come out unevenly stretched.
        this.transform.localScale = new Vector3(UnityEngine.Random.Range(0.2f, 0.55f), UnityEngine.Random.Range(0.2f, 0.55f), 1f);
        this.transform.localRotation = Quaternion.Euler(0, 0, this.rotation);
        // Unknown monster names fall back to DEFAULT_COLORS.
        colors = (((Hashtable)(BrokenMonsterPiece.COLORS))[((object)(name))] as List) ?? BrokenMonsterPiece.DEFAULT_COLORS;
        // Random.Range with int bounds excludes the upper bound, so the index stays in 0..Count-1;
        // repeated entries make a colour more likely.
        pieceColors.BaseColor = MenuMonoBehaviour.RGB(Boo.Lang.Runtime.RuntimeServices.UnboxUInt32(((Boo.Lang.List<object>)(colors))[UnityEngine.Random.Range(0, ((ICollection)(colors)).Count)]));
        pieceColors.LightColor = MenuMonoBehaviour.Brightness(pieceColors.BaseColor, 34);
        // On top of the brightened colour, the red channel is raised by a further 0.75 for the
        // flash tint.
        pieceColors.LightColor = new Color(pieceColors.LightColor.r + 0.75f, pieceColors.LightColor.g, pieceColors.LightColor.b, pieceColors.LightColor.a);
        // Weighted luminance of the base colour minus 0.2; the weights sum to about 1, so a base
        // with every channel at 1 gives about 0.8, and one at 0 gives -0.2.
        bright = ((pieceColors.BaseColor.r * 0.298912f) + (pieceColors.BaseColor.g * 0.586611f)) + (pieceColors.BaseColor.b * 0.114478f) - 0.2f;
        pieceColors.ShadowColor = new Color(bright, bright, bright, 1f);
        // Tween toward BaseColor over 1 s with no completion step; the chain below drives the
        // flash and fade.
        MenuMonoBehaviour.Animate(MenuMonoBehaviour.TweenC(this.gameObject, 1f, pieceColors.BaseColor), false);
        // After 0.1 s the piece tweens to LightColor over 0.15 to 0.25 s; when that ends,
        // ColorTweenFactory builds the next tween.
        MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.Delay(MenuMonoBehaviour.TweenC(this.gameObject, (float)(0.15 + UnityEngine.Random.Range(0f, 0.1f)), pieceColors.LightColor), 0.1f), true, CompilerGenerated.DelegateAdapter.Adapt(new CompilerGenerated.TweenFactory(new BrokenMonsterPiece.ColorTweenFactory(this, pieceColors).Invoke)));
    }
    
    public void Update() {
        float delta = UnityEngine.Time.deltaTime;
        // Position moves by the velocity from before this frame's gravity step.
        this.transform.localPosition = this.transform.localPosition + this.velocity * delta;
        this.transform.localRotation = Quaternion.Euler(0, 0, this.rotation);
        // Gravity of 1568 units/s² downward.
        this.velocity += new Vector3(0f, -1568f, 0f) * delta;
        // Spin is half the horizontal speed with the opposite sign, so vx = 200 turns the piece by
        // -100 degrees per second.
        this.rotation += ((this.velocity.x * -0.5f) * delta);
        float positionY = this.transform.localPosition.y;
        if (!bounced && positionY < BOUNCE_LINE) {
            this.bounced = true;
            // Pushes the piece back up by 30% of how far it sank below the line: at y = -578, 10
            // below -568, it moves to -575.
            float bouncedY = this.transform.localPosition.y + ((BOUNCE_LINE - positionY) * 0.3f);
            Vector3 localPosition = this.transform.localPosition;
            localPosition.y = bouncedY;
            this.transform.localPosition = localPosition;
            // Reverses the vertical speed and keeps 30% of it, so -600 becomes 180.
            this.velocity.y *= -0.3f;
        }
        // Uses the y from before the bounce correction, so a frame that carries the piece below
        // -600 destroys it even if it bounced in that same frame.
        if (positionY < -600f) {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
    
    static BrokenMonsterPiece() {
        BOUNCE_LINE = -568;
        BrokenMonsterPiece.DEFAULT_COLORS = new List(new System.Object[] {
            16777215, 
            16777215, 
            16777215}, 
            true);
        // Repeated entries weight the random pick, e.g. of the nine soldier entries two colours
        // stand four times each and the third once, a one-in-nine chance.
        Hash colors = new Hash();
        colors.Add("geryon", new List(new System.Object[] {
            13657666, 
            10961702, 
            13657666, 
            10961702, 
            3485994}, 
            true));
        colors.Add("minotaur", new List(new System.Object[] {
            3420464, 
            3420464, 
            0, 
            9328415}, 
            true));
        colors.Add("hydra", new List(new System.Object[] {
            0, 
            0, 
            6441546, 
            11419455}, 
            true));
        colors.Add("chimera", new List(new System.Object[] {
            12868645, 
            5531282, 
            3104514, 
            3420464}, 
            true));
        colors.Add("cyclops", new List(new System.Object[] {
            15240284, 
            15240284, 
            13657666}, 
            true));
        colors.Add("nemean lion", new List(new System.Object[] {
            12868645, 
            14786409, 
            6235917}, 
            true));
        colors.Add("gorgon", new List(new System.Object[] {
            11458181, 
            3825152, 
            1058835}, 
            true));
        colors.Add("ceto", new List(new System.Object[] {
            3513730, 
            678733, 
            12971490}, 
            true));
        colors.Add("kerberos", new List(new System.Object[] {
            1709847, 
            1709847, 
            1709847, 
            5990242, 
            9328415}, 
            true));
        colors.Add("hades", new List(new System.Object[] {
            1709847, 
            1709847, 
            5990242, 
            11981524, 
            9328415}, 
            true));
        colors.Add("soldier", new List(new System.Object[] {
            525316, 
            525316, 
            2039840, 
            2039840, 
            525316, 
            525316, 
            2039840, 
            2039840, 
            14024794}, 
            true));
        colors.Add("soldierdouble", new List(new System.Object[] {
            525316, 
            525316, 
            2039840, 
            2039840, 
            525316, 
            525316, 
            2039840, 
            2039840, 
            14024794}, 
            true));
        colors.Add("soldiertriple", new List(new System.Object[] {
            525316, 
            525316, 
            2039840, 
            2039840, 
            525316, 
            525316, 
            2039840, 
            2039840, 
            14024794}, 
            true));
        colors.Add("knight", new List(new System.Object[] {
            525316, 
            525316, 
            2039840, 
            2039840, 
            525316, 
            525316, 
            2039840, 
            2039840, 
            14024794}, 
            true));
        colors.Add("knightdouble", new List(new System.Object[] {
            525316, 
            525316, 
            2039840, 
            2039840, 
            525316, 
            525316, 
            2039840, 
            2039840, 
            14024794}, 
            true));
        colors.Add("knighttriple", new List(new System.Object[] {
            525316, 
            525316, 
            2039840, 
            2039840, 
            525316, 
            525316, 
            2039840, 
            2039840, 
            14024794}, 
            true));
        BrokenMonsterPiece.COLORS = colors;
    }

    /// <summary>
    /// Holds the colours made in Initialize so that both tween factories can reach them later.
    /// </summary>
    [System.Serializable]
    internal class PieceColors {
        internal Color BaseColor;
        
        internal Color LightColor;
        
        internal Color ShadowColor;
        
        public PieceColors() {
        }
    }

    [System.Serializable]
    internal class ShadowFadeFactory {
        internal BrokenMonsterPiece Piece;
        
        internal BrokenMonsterPiece.PieceColors Colors;
        
        public ShadowFadeFactory(BrokenMonsterPiece piece, BrokenMonsterPiece.PieceColors colors) {
            this.Piece = piece;
            this.Colors = colors;
        }
        
        public UITweener Invoke() {
            // The last step of the chain: after 0.25 s it fades from BaseColor to ShadowColor over
            // 0.5 s, with nothing chained after it.
            return MenuMonoBehaviour.Delay(MenuMonoBehaviour.FromC(MenuMonoBehaviour.TweenC(this.Piece.gameObject, 0.5f, this.Colors.ShadowColor), this.Colors.BaseColor), 0.25f);
        }
    }

    [System.Serializable]
    internal class ColorTweenFactory {
        internal BrokenMonsterPiece Piece;
        
        internal BrokenMonsterPiece.PieceColors Colors;
        
        public ColorTweenFactory(BrokenMonsterPiece piece, BrokenMonsterPiece.PieceColors colors) {
            this.Piece = piece;
            this.Colors = colors;
        }
        
        public UITweener Invoke() {
            // Tweens from LightColor back to BaseColor over 0.4 s, then hands off to
            // ShadowFadeFactory.
            return MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.FromC(MenuMonoBehaviour.TweenC(this.Piece.gameObject, 0.4f, this.Colors.BaseColor), this.Colors.LightColor), true, CompilerGenerated.DelegateAdapter.Adapt(new CompilerGenerated.TweenFactory(new BrokenMonsterPiece.ShadowFadeFactory(this.Piece, this.Colors).Invoke)));
        }
    }
}
