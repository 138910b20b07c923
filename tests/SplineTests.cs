using UnityEngine;
using Xunit;

/// <summary>Job 30: the level's spline with its walkers and lamps, and the curve.</summary>
public class SplineTests : LevelTest
{
	// Job 30
	[Fact]
	public void WalkersGoOnceLoopAndPingPongAlongTheSplineThatLampsLine()
	{
		EngineHost.LoadScene("Chapter1-Day");
		Transform once = Find<Transform>("SplineWalkerOnce"), loop = Find<Transform>("SplineWalkerLoop"), pingPong = Find<Transform>("SplineWalkerPingPong");
		EngineHost.Step(89); // half of the 6 s pass: the middle point
		foreach (Transform walker in new[] { once, loop, pingPong }) Near(new Vector3(0, 0, 12), walker.position);
		EngineHost.Step(5, 0.9f); // 7.5 s, in steps that overshoot the end: a quarter past it
		Near(new Vector3(12, 0, 12), once.position);
		Near(new Vector3(-6, 0, 12), loop.position); // a quarter along again
		Near(new Vector3(6, 0, 12), pingPong.position); // a quarter back
		Near(new Vector3(2, 0, 1).normalized, once.forward); // facing along the last curve's end
		Transform spline = Find<Transform>("Spline");
		Assert.Equal(4, spline.childCount);
		Near(new Vector3(-12, 0, 12), spline.GetChild(0).position);
		Near(new Vector3(12, 0, 12), spline.GetChild(3).position);
	}

	[Fact]
	public void LoopedSplineClosesOnItsFirstPointAndTheCurveStartsAsAStraightLine()
	{
		EngineHost.LoadScene("Chapter1-Day");
		BezierSpline spline = Find<BezierSpline>("Spline");
		spline.Loop = true;
		Near(new Vector3(-12, 0, 12), spline.GetPoint(1f));
		BezierCurve curve = Find<BezierCurve>("Curve");
		Near(new Vector3(2.5f, 0, 0), curve.GetPoint(0.5f));
		Near(Vector3.right, curve.GetDirection(0.3f));
	}
}
