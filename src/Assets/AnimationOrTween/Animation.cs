namespace AnimationOrTween
{	
	/// <summary>
	/// What to do if the target animation is already playing but we were asked to play it again?
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Values are signed so Reverse and Forward are opposites, with Toggle at zero.
		/// </summary>
		Reverse = -1,
		Toggle	= 0,
		Forward	= 1,
	}

	/// <summary>
	/// What to do with the target animation when this trigger is disabled?
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Values mirror Direction: -1 pairs with Reverse, 1 with Forward, 0 with neither.
		/// </summary>
		DisableAfterReverse	= -1,
		DoNotDisable		= 0,
		DisableAfterForward	= 1,
	}

	/// <summary>
	/// What is the target state when trigger gets activated?
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	/// <summary>
	/// What should happen when some event happens?
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
