using UnityEngine;

namespace uTools {
	/// <summary>
	/// none is 0 and the default. The rest follow implicitly, so inserting a member shifts the
	/// stored number of every later ease in serialized data.
	/// </summary>
	public enum EaseType {
		/// <summary>
		///  Give this animation no ease. Just does a linear animation
		/// </summary>
		none,
		easeInQuad,
		easeOutQuad,
		easeInOutQuad,
		easeInCubic,
		easeOutCubic,
		easeInOutCubic,
		easeInQuart,
		easeOutQuart,
		easeInOutQuart,
		easeInQuint,
		easeOutQuint,
		easeInOutQuint,
		easeInSine,
		easeOutSine,
		easeInOutSine,
		easeInExpo,
		easeOutExpo,
		easeInOutExpo,
		easeInCirc,
		easeOutCirc,
		easeInOutCirc,
		linear,
		/// <summary>
		/// Give an Ease.Overshoot to an animation. This makes it tween by 1.10158f( 1.2f * 0.70158f ) beyond its target and then bring it back into the target
		/// </summary>
		spring,
		easeInBounce,
		easeOutBounce,
		easeInOutBounce,
		/// <summary>
		/// Give an Ease.EaseInOverShoot, Ease.EaseOutOverShoot or Ease.EaseInOutOverShoot to a tween to give it an "overshoot" effect. It will masquerad around its target amount
		/// </summary>
		easeInBack,
		easeOutBack,
		easeInOutBack,
		easeInElastic,
		easeOutElastic,
		easeInOutElastic,
		punch

	}
}
