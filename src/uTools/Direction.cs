/*
 * Play direction for uTools tweens: Reverse is -1, Toggle 0 and Forward 1.
 */
using UnityEngine;

namespace uTools {
	public enum Direction {

		Reverse = -1,
		Toggle,
		Forward
	}

}
