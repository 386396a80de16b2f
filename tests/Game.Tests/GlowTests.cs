/*
 * Checks the senbdl scene one frame and 701 frames after start: the camera stays 15 to 50 units
 * from the origin and faces it, and cube0's light and emission equal (0.1, 0.55, 0.82) scaled by a
 * pulse kept in alpha.
 */
using System;
using UnityEngine;
using Xunit;
using static Play;

public class GlowTests {
	[Fact]
	public void CameraOrbitsTheOriginAndCubesGlowWithTheComplement() {
		Start("senbdl");
		foreach (int frames in new[] { 1, 700 }) {
			Host.Frames(frames);
			var cam = Find("Camera").transform;
			var p = cam.position;
			float r = MathF.Sqrt(p.x * p.x + p.y * p.y + p.z * p.z);
			Assert.InRange(r, 15, 50);
			var look = cam.rotation * new Vector3(0, 0, 1) * r + p;
			Assert.InRange(look.x * look.x + look.y * look.y + look.z * look.z, 0, 0.01f);

			var light = Get<Light>("cube0").color;
			float pulse = light.a;
			Assert.InRange(pulse, 0.0001f, 1);
			Assert.Equal(0.1f * pulse, light.r, 4);
			Assert.Equal(0.55f * pulse, light.g, 4);
			Assert.Equal(0.82f * pulse, light.b, 4);
			Assert.Equal(light, Engine.Colors(Get<Renderer>("cube0"))["_EmissionColor"]);
		}
	}
}
