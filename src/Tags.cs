/*
 * String constants for tag names and Animator trigger names, so comparisons and SetTrigger calls
 * share one spelling; SceneManager.StartDying uses AnimatorTrigger.Dying this way. Each value must
 * match a tag or Animator parameter defined in the project.
 */
using UnityEngine;

public class Tags
{
	public const string Bullet = "Bullet";
	public const string Player = "Player";
	public const string Enemy = "Enemy";
	public const string Ball = "Ball";
	public const string Blocker = "Blocker";
	public const string GameController = "GameController";
	public const string PowerUP = "PowerUP";
    public const string Wall = "Wall";

}

public class AnimatorTrigger
{
	public const string Attack = "Attack";
	public const string Horizontal = "Horizontal";
	public const string TakeDamage = "TakeDamage";
	public const string Dying = "Dying";
	public const string Shooting = "Shooting";
	public const string Kick = "Kick";
	public const string Slide = "Slide";

}
