/*
 * Loads the effects scene, feeds it mouse axes or a click on the wall, and runs frames. It then
 * checks the mouse look, where the spawned effect lands and faces, and when its light and the
 * effect itself go away. The expectations imply 15 degrees of turn per frame for an axis value of
 * 1.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EffectsTests
{
	static GameObject Click()
	{
		Scenes.EffectsScene();
		return Scenes.ClickTheWall();
	}

	/// <summary>
	/// Each axis difference is shifted by 540 and taken mod 360, which gives 180 when the two
	/// angles agree modulo 360. For expected -60 and actual 300, the sum is 300 + 60 + 540 = 900,
	/// and 900 % 360 = 180.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Vector3 turn = new Vector3((actual.x - expected.x + 540) % 360, (actual.y - expected.y + 540) % 360, (actual.z - expected.z + 540) % 360);
		Assert.True((turn - new Vector3(180, 180, 180)).magnitude < 0.01f, expected + " != " + actual);
	}

	[Fact]
	public void MouseLookTurnsTheCameraWithThePitchClampedAndFreezesItsBody()
	{
		Scenes.EffectsScene();
		Input.axes["Mouse X"] = 1;
		Input.axes["Mouse Y"] = 1;
		// Ten frames would give a yaw of 150 and a pitch of -150, so the expected pitch of -60
		// shows the clamp.
		Engine.Run(10);
		Near(new Vector3(-60, 150, 0), Camera.main.transform.localEulerAngles);
		Assert.True(Camera.main.rigidbody.freezeRotation);
	}

	[Fact]
	public void MouseXTurnsOnlyTheYawAndMouseYOnlyThePitch()
	{
		Scenes.EffectsScene();
		MouseLook look = Camera.main.GetComponent<MouseLook>();
		look.axes = MouseLook.RotationAxes.MouseX;
		Input.axes["Mouse X"] = 1;
		Input.axes["Mouse Y"] = 1;
		// Two frames on the yaw axis give a yaw of 30; two more on the pitch axis add a pitch of
		// -30 and leave the yaw unchanged.
		Engine.Run(2);
		Near(new Vector3(0, 30, 0), look.transform.localEulerAngles);
		look.axes = MouseLook.RotationAxes.MouseY;
		Engine.Run(2);
		Near(new Vector3(-30, 30, 0), look.transform.localEulerAngles);
	}

	[Fact]
	public void AClickOnTheWallSpawnsTheEffectAtTheHitFacingAlongTheNormal()
	{
		GameObject effect = Click();
		Assert.Equal(new Vector3(4.19f, 3.09f, 4.5f).ToString(), effect.transform.position.ToString());
		Near(new Vector3(0, 180, 0), effect.transform.eulerAngles);
	}

	[Fact]
	public void TheEffectIsDestroyedOnceItsParticlesDieAndItsLightAfterItsDelay()
	{
		GameObject effect = Click();
		GameObject light = effect.transform.FindChild("Light").gameObject;
		// The light must outlive frame 45 and be gone by frame 55. The effect must outlive frame
		// 95 and be gone by frame 130.
		Engine.Run(45);
		Assert.True(light);
		Engine.Run(10);
		Assert.False(light);
		Engine.Run(40);
		Assert.True(effect);
		Engine.Run(35);
		Assert.False(effect);
	}

	[Fact]
	public void OnlyDeactivateKeepsTheEffectAndChecksItAgainAfterEachEnable()
	{
		GameObject effect = Click();
		effect.GetComponent<WFX_AutoDestructShuriken>().OnlyDeactivate = true;
		// Here the effect is switched off instead of destroyed. After it is re-enabled, the test
		// expects timing to start again.
		Engine.Run(150);
		Assert.True(effect);
		Assert.False(effect.activeSelf);
		effect.SetActive(true);
		Engine.Run(90);
		Assert.True(effect.activeSelf);
		Engine.Run(40);
		Assert.False(effect.activeSelf);
	}

	[Fact]
	public void TheEffectTakesARandomRotationBetweenMinAndMaxOnAwake()
	{
		Scenes.EffectsScene();
		GameObject prefab = GameObject.Find("WFX_Demo").GetComponent<WFX_Demo>().effect;
		prefab.GetComponent<WFX_Demo_RandomDir>().min = new Vector3(10, 20, 0);
		prefab.GetComponent<WFX_Demo_RandomDir>().max = new Vector3(30, 60, 0);
		Vector3 first = ((GameObject)Object.Instantiate(prefab)).transform.eulerAngles;
		Vector3 second = ((GameObject)Object.Instantiate(prefab)).transform.eulerAngles;
		Assert.InRange(first.x, 10, 30);
		Assert.InRange(first.y, 20, 60);
		Assert.True(System.Math.Abs(first.x - second.x) > 0.01f && System.Math.Abs(first.y - second.y) > 0.01f);
	}

	[Fact]
	public void TheLightTogglesEveryTimeSeconds()
	{
		Light light = Click().transform.FindChild("Light").GetComponent<Light>();
		List<float> toggles = new List<float>();
		bool lit = light.enabled;
		for (int f = 0; f < 40; f++)
		{
			Engine.Run(1);
			if (light.enabled != lit)
				toggles.Add(Time.time);
			lit = light.enabled;
		}
		// At about 0.02 s per frame, each 0.1 s gap spans five frames.
		Assert.Equal(8, toggles.Count);
		for (int i = 1; i < toggles.Count; i++)
			Assert.Equal(0.1f, toggles[i] - toggles[i - 1], 3);
	}

	[Fact]
	public void TheBillboardTurnsItsOwnMeshCopyToFaceTheCamera()
	{
		Transform sparks = Click().transform.FindChild("Sparks");
		Input.axes["Mouse X"] = 1;
		Engine.Run(2);
		// The clone's turned vertex must match the prefab's vertex turned by the camera. Since the
		// prefab still holds (0.5, 0.5, 0), the turn was made on a copy.
		Mesh shared = GameObject.Find("WFX_Demo").GetComponent<WFX_Demo>().effect.transform.FindChild("Sparks").GetComponent<ParticleSystemRenderer>().mesh;
		Vector3 faced = sparks.rotation * sparks.GetComponent<ParticleSystemRenderer>().mesh.vertices[3];
		Assert.True((Camera.main.transform.rotation * shared.vertices[3] - faced).magnitude < 0.001f);
		Assert.Equal(new Vector3(0.5f, 0.5f, 0), shared.vertices[3]);
	}
}
