/*
 * Plays a connection animation between two pieces by stepping a sprite strip's horizontal texture
 * offset, then holds on the last frame while tinting the texture by the first piece's red channel.
 * SetBodyPiece must run before Start, because Start reads the color of the texture that
 * SetBodyPiece fetches.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class PieceConnectAnim : BaconMonoBehaviour
{
	protected float	timer				;

	protected Piece	body_a				;
	protected Piece body_b				;
	protected BaconTexture tex			;

	protected Color org_color			;

	protected int	ANM_SIZE			;
	protected bool	is_finished			;
	//------------------------------
	public PieceConnectAnim()
	{
		ANM_SIZE = 19;
	}

	public bool isConnected3{
		get{ return body_a.PreCollect()>=3; }
	}
	public bool isBodyPacked{
		get{ return body_a.isPacked || body_b.isPacked; }
	}

	public bool isBodyIdle{
		get{ return body_a.isIdle && body_b.isIdle; }
	}	
	//------------------
	public void SetBodyPiece(Piece a,Piece b ){
		body_a = a;
		body_b = b;
		tex = gameObject.GetComponent(typeof(BaconTexture)) as BaconTexture;
		tex.SetSizeAndTextureUV( 44, 0, 44, 80);
	}

	public void Start(){
		org_color = tex.color;
	}

	public void Update()
	{
		if( !is_finished ){
			// At 60 frames per second the strip starts at frame 2; for example timer 0.1 gives
			// frame 8 and offset 352.
			int frame = (int)( 2+timer*60 );
			if( frame < ANM_SIZE ){
				tex.textureOffsetX = 44 * frame;
				timer += dt;
			}
			else{
				tex.textureOffsetX = 44 * (ANM_SIZE-1);
				is_finished = true;
			}
		}
		//-------------
		if( body_a.isSword ){
			if( body_a.color.r==1 || body_b.color.r==1)
				tex.color = org_color;
			else
				tex.color = org_color * body_a.color.r;
		}else{
			tex.color = org_color * body_a.color.r;
		}
		//---------------
	}
}
