using UnityEngine;
using Xunit;

// one class: the stand-in's statics are shared, so these must not run in parallel
public class MobileJoystickTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own joystick. Time and
	/// Input are overwritten by every frame played.
	/// </summary>
	private MobileJoystick joystick = Program.NewJoystick();
	
	private string Play (params string[] lines) {
		string state = null;
		foreach (var line in lines) {
			state = Program.Frame(joystick, line);
		}
		return state;
	}
	
	[Fact]
	public void MovementStickFollowsTheFingerWithinItsReach () {
		Assert.Equal("position 0.00 0.00 rotation 0.00 0.00 sticks shown hidden", Play("0 0 Began 200 300", "0.2 0 Moved 220 300", "0.4 0 Moved 220 300"));
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.25f), joystick.movementjoystick.color);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.25f), joystick.movementbg.color);
		Assert.Equal("position 0.50 0.50 rotation 0.00 0.00 sticks shown hidden", Play("0.5 0 Moved 240 330"));
		Assert.Equal("position 1.00 0.00 rotation 0.00 0.00 sticks shown hidden", Play("0.6 0 Moved 400 300"));
		// Frames with only a time carry no touches, and both sticks are hidden by 0.9.
		Assert.EndsWith("sticks hidden hidden", Play("0.7", "0.9"));
	}
	
	[Fact]
	public void RotationStickFollowsASecondFingerInTheRightHalf () {
		Play("0 0 Began 200 300 1 Began 600 300", "0.2 0 Moved 200 300 1 Moved 600 300", "0.4 0 Moved 200 300 1 Moved 600 300");
		Assert.Equal("position 0.00 0.00 rotation -0.50 0.50 sticks shown shown", Play("0.5 0 Moved 200 300 1 Moved 560 330"));
	}
	
	[Fact]
	public void LiftingOrCancellingAFingerZeroesAndHidesItsStick () {
		Play("0 0 Began 200 300 1 Began 600 300", "0.2 0 Moved 200 300 1 Moved 600 300", "0.4 0 Moved 200 300 1 Moved 600 300", "0.5 0 Moved 240 330 1 Moved 600 330");
		Assert.Equal("position 0.00 0.00 rotation 0.00 0.50 sticks shown shown", Play("0.6 0 Ended 240 330 1 Moved 600 330"));
		// The movement stick stays shown on the Ended frame and is hidden by a later frame.
		Assert.Equal("position 0.00 0.00 rotation 0.00 0.50 sticks hidden shown", Play("0.8 1 Moved 600 330"));
		Assert.Equal("position 0.00 0.00 rotation 0.00 0.00 sticks hidden shown", Play("0.9 1 Canceled 600 330"));
		// A finger beginning at x 400 falls in neither area, so no stick shows.
		Assert.Equal("position 0.00 0.00 rotation 0.00 0.00 sticks hidden hidden", Play("1.1 2 Began 400 300"));
	}
	
	[Fact]
	public void DisableStopsTheSticks () {
		Play("0 0 Began 200 300", "0.2 0 Moved 220 300", "0.4 0 Moved 220 300", "disable");
		Assert.Equal("position 0.00 0.00 rotation 0.00 0.00 sticks hidden hidden", Play("0.6 0 Moved 400 300", "0.8 0 Moved 400 300"));
	}
	
	[Fact]
	public void FingersOutsideBothAreasAndShortTapsShowNoStick () {
		// On the 800 by 600 screen, fingers at x 30, x 400 and y 580 fall in neither area.
		Assert.Equal("position 0.00 0.00 rotation 0.00 0.00 sticks hidden hidden", Play("0 0 Began 30 300 1 Began 400 300 2 Began 600 580", "0.2 0 Moved 30 300 1 Moved 400 300 2 Moved 600 580", "0.4 0 Moved 30 300 1 Moved 400 300 2 Moved 600 580"));
		// A finger lifted 0.08 s after it began counts as a short tap and shows no stick.
		Assert.Equal("position 0.00 0.00 rotation 0.00 0.00 sticks hidden hidden", Play("1 3 Began 200 300", "1.05 3 Moved 200 300", "1.08 3 Ended 200 300", "1.2"));
	}
}
