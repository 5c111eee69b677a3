/*
 * Animates a displayed number toward destinationValue. Update starts a run when the values differ,
 * moves current_value by a per-frame step and reports every value through OnUpdateValue. SyncNow
 * jumps straight to the target instead.
 */
using UnityEngine;

[System.Serializable]
public partial class ValueInterpolator : MenuMonoBehaviour {
	public float interpolationFactor = 0.03f;

	protected long destination_value;
	protected double current_value;
	protected double increase_value;
	protected bool is_value_updating;

	public long currentValue { get { return checked((long)current_value); } }
	public long destinationValue { get { return destination_value; } set { destination_value = value; } }

	public void SyncNow() {
		current_value = destination_value;
		if(! is_value_updating)
			SendMessage( "OnUpdateValue", currentValue, SendMessageOptions.DontRequireReceiver );
	}

	public void Update() {
		var dest = destination_value;
		if(! is_value_updating && current_value != dest) {
			increase_value = increase_val();
			is_value_updating = true;
			SendMessage( "OnStartUpdateValue", destination_value - currentValue, SendMessageOptions.DontRequireReceiver );
		}

		if(is_value_updating) {
			var new_increase_value = increase_val();
			// The step is only replaced by a larger one in the same direction, so a run never
			// slows down.
			if((increase_value > 0 && new_increase_value > increase_value) ||
			   (increase_value < 0 && new_increase_value < increase_value)) {
				increase_value = new_increase_value;
			}

			// Scaled by frame time so the step applies per 1/60 s at any frame rate.
			current_value += increase_value * (Time.deltaTime * 60.0d);

			// Overshoot snaps to dest and ends the run.
			if((increase_value < 0 && current_value <= dest) || (increase_value > 0 && current_value >= dest)) {
				current_value = dest;
				is_value_updating = false;
			}
			
			SendMessage( "OnUpdateValue", currentValue, SendMessageOptions.DontRequireReceiver );
		}
	}

	public double increase_val() {
		var diff = destination_value - current_value;
		// e.g. diff 1000 with factor 0.03 gives 30; diff -10 gives 0.3, raised to 0.5 and negated
		// to -0.5.
		var inc = ((diff >= 0) ? diff : -(diff)) * interpolationFactor;	// note: algorithm is "INSTANT = FROM + (TO - FROM) * time * FACTOR"
		inc = (inc < 0.5d) ? 0.5d : inc;	// velocity min
		return inc * ( (diff >= 0) ? 1 : -1 );
	}
}
