// Stand-in for NGUI's UISpriteAnimation (a modified copy: frame is settable and isPlaying can pause
// and resume): steps a sprite through its frames at framesPerSecond and stops after the last one
// unless it loops. The atlas that lists the frames is not here: frameCount stands for the number of
// its sprites with the animation's prefix.
using UnityEngine;
using UnityEngine.StandIn;

public class UISpriteAnimation : MonoBehaviour, IDescribe
{
	public int framesPerSecond = 30;
	public int frameCount = 16;
	public bool mLoop = true;

	protected bool m_active = true;
	protected int m_index;
	protected float m_delta;

	public bool loop {
		get { return mLoop; }
		set { mLoop = value; }
	}

	public int frame {
		get { return m_index; }
		set { m_index = value; }
	}

	public bool isPlaying {
		get { return m_active; }
		set { m_active = value; }
	}

	public void Update()
	{
		if (!m_active || frameCount < 2 || framesPerSecond <= 0)
			return;
		m_delta += Time.deltaTime;
		float rate = 1f / framesPerSecond;
		if (m_delta >= rate) {
			m_delta -= rate;
			if (++m_index >= frameCount) {
				m_index = 0;
				m_active = mLoop;
			}
		}
	}

	public string Describe()
	{
		return "frame " + m_index + "/" + frameCount + (m_active ? "" : " stopped");
	}

	public void Reset()
	{
		m_active = true;
		m_index = 0;
		m_delta = 0f;
	}
}
