using CodeStage.AntiCheat.Examples;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so no two tests play frames at once.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class RotatorTests
{
	[Fact]
	public void FramesTurnAboutYBySpeedTimesTheirSum()
	{
		GameObject rotating = new GameObject();
		ActRotatorExample rotator = rotating.AddComponent (typeof(ActRotatorExample)) as ActRotatorExample;
		rotator.speed = 10f;
		PlayerLoop.Frame (0.25f);
		PlayerLoop.Frame (0.5f);
		Assert.Equal (7.5f, rotating.transform.eulerAngles.y);
		Assert.Equal (0f, rotating.transform.eulerAngles.x);
		Assert.Equal (0f, rotating.transform.eulerAngles.z);
	}
}
