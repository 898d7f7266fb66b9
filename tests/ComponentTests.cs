/*
 * Checks Tools.InsertScore, TangentSolver.Solver, CamZoomAndMove2D and CircularColdDown by their
 * results. The scene tests call Engine.Start with a one-scene build whose callback creates the
 * object under test, so its Awake runs when the build returns. They then set Input fields, call
 * Engine.Frame by hand and read back the transform, camera size or mesh. Engine.Start clears the
 * objects, scripts and input left by the test before, so each test starts from the same state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANDANO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ComponentTests
{
	[Fact]
	public void InsertScoreKeepsHighToLowWithNewScoresAfterEqualOnes()
	{
		List<int> scores = new List<int> { 90, 50, 20 };
		// The list passed in is the list that comes back, with the new 50 placed after the old
		// one.
		Assert.Same(scores, Tools.InsertScore(scores, 50));
		Assert.Equal(new[] { 90, 50, 50, 20 }, scores);
		Assert.Equal(new[] { 100, 90, 50, 50, 20, 5 }, Tools.InsertScore(Tools.InsertScore(scores, 100), 5));
	}

	[Fact]
	public void InsertScoreCutsAtTenOrTheGivenLength()
	{
		List<int> ten = new List<int> { 10, 9, 8, 7, 6, 5, 4, 3, 2, 1 };
		// A full list stays at ten: the new 5 goes after the old 5, and the 1 at the end drops
		// off.
		Assert.Equal(new[] { 10, 9, 8, 7, 6, 5, 5, 4, 3, 2 }, Tools.InsertScore(ten, 5));
		Assert.Equal(10, Tools.InsertScore(ten, 0).Count);
		// With a length of 2, the 7 goes first and the 3 drops off; a 1 ranks below both, so it is
		// not kept.
		Assert.Equal(new[] { 7, 5 }, Tools.InsertScore(new List<int> { 5, 3 }, 7, 2));
		Assert.Equal(new[] { 5, 3 }, Tools.InsertScore(new List<int> { 5, 3 }, 1, 2));
	}

	[Fact]
	public void InsertScoreRefusesANullListAndALengthBelowOne()
	{
		// Assert.Throws<Exception> passes only for exactly System.Exception, not for a subclass
		// such as ArgumentNullException.
		Assert.Throws<Exception>(() => Tools.InsertScore(null, 1));
		Assert.Throws<Exception>(() => Tools.InsertScore(new List<int>(), 1, 0));
	}

	[Fact]
	public void TangentSolverGivesEachVertexItsTangentAndHandedness()
	{
		Vector3 n = Vector3.forward * -1;
		Mesh mesh = new Mesh
		{
			vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(2, 0, 0), new Vector3(3, 0, 0), new Vector3(2, 1, 0) },
			normals = new[] { n, n, n, n, n, n },
			// The second triangle's u runs against x: a mirrored UV.
			uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 0), new Vector2(0, 0), new Vector2(1, 1) },
			triangles = new[] { 0, 1, 2, 3, 4, 5 }
		};
		TangentSolver.Solver(mesh);
		for (int i = 0; i < 6; i++)
		{
			Vector4 t = mesh.tangents[i];
			// Every normal is (0, 0, -1). The first triangle's u runs along +x, so its tangent is
			// (1, 0, 0); cross(normal, tangent) = (0, -1, 0) points against v, which grows along
			// +y, so w is -1. The mirrored triangle gives (-1, 0, 0) with w 1.
			Assert.Equal(i < 3 ? 1 : -1, t.x, 4);
			Assert.Equal(0, t.y, 4);
			Assert.Equal(0, t.z, 4);
			Assert.Equal(i < 3 ? -1 : 1, t.w);
		}
	}

	static CamZoomAndMove2D Camera(Vector3 position, RuntimePlatform platform)
	{
		CamZoomAndMove2D zoom = null;
		Engine.Start(("Camera", () =>
		{
			// The platform is set inside the build because Engine.Start resets it to WindowsPlayer
			// before it loads the scene.
			Application.platform = platform;
			GameObject o = new GameObject("Camera");
			o.transform.position = position;
			zoom = o.AddComponent<CamZoomAndMove2D>();
		}));
		return zoom;
	}

	static void Touch(params (float x, TouchPhase phase)[] fingers)
	{
		// y 320 is the middle of the 640-pixel-high screen, and each call runs one 0.1-second
		// frame.
		Input.touches = fingers.Select(f => new Touch { position = new Vector2(f.x, 320), phase = f.phase }).ToArray();
		Engine.Frame(0.1f);
	}

	[Fact]
	public void CamZoomAndMove2DPansWithTheMiddleButtonAndZoomsWithTheRightInsideItsRectangle()
	{
		CamZoomAndMove2D zoom = Camera(new Vector3(100, 0, -10), RuntimePlatform.WindowsPlayer);
		Camera camera = zoom.camera;
		// Size 5 is raised to the minimum 6, and the view, 9 wide each side, is pushed inside x 20.
		Assert.Equal((6f, 11f), (camera.orthographicSize, zoom.transform.position.x));
		Input.mousePosition = new Vector3(480, 320, 0);
		Input.mouseButtons[2] = true;
		Engine.Frame(0.1f);
		Vector3 grabbed = camera.ScreenToWorldPoint(Input.mousePosition);
		Input.mousePosition = new Vector3(580, 300, 0);
		Engine.Frame(0.1f);
		Vector3 under = camera.ScreenToWorldPoint(Input.mousePosition);
		// The mouse moves 100 px right and 20 px down, and the camera pans so that the world point
		// grabbed in the first frame stays under the cursor.
		Assert.Equal((grabbed.x, grabbed.y), (under.x, under.y));
		Assert.True(camera.orthographic);
		Input.mouseButtons[2] = false;
		Input.mouseButtons[1] = true;
		Input.axes["Mouse X"] = 100;
		Engine.Frame(0.1f);
		// With size 12 the view is 18 wide on each side, so x is pushed to 2 to keep the right
		// edge at 20.
		Assert.Equal((12f, 2f, 0f), (camera.orthographicSize, zoom.transform.position.x, zoom.transform.position.y));
		Input.axes["Mouse X"] = -100;
		Engine.Frame(0.1f);
		Assert.Equal(6, camera.orthographicSize);
	}

	[Fact]
	public void CamZoomAndMove2DPansWithOneFingerAndPinchesWithTwoOnAPhone()
	{
		CamZoomAndMove2D zoom = Camera(new Vector3(0, 0, -10), RuntimePlatform.Android);
		Touch((480, TouchPhase.Began));
		Touch((580, TouchPhase.Moved));
		// At size 6, 100 px is 100 / 960 × 18 = 1.875 units, and the camera moves against the
		// finger.
		Assert.Equal(-1.875f, zoom.transform.position.x, 4);
		Touch((580, TouchPhase.Moved), (680, TouchPhase.Began));
		Touch((580, TouchPhase.Moved), (730, TouchPhase.Moved));
		// The fingers' spread grows from 100 px to 150 px, and 9 = 6 × 150 / 100.
		Assert.Equal(9, zoom.camera.orthographicSize, 4);
		// The finger left when the pinch ends is grabbed again before it pans.
		Touch((730, TouchPhase.Moved));
		Assert.Equal(-1.875f, zoom.transform.position.x, 4);
		Touch((830, TouchPhase.Moved));
		// At size 9 the view is 27 wide, so 100 px is 2.8125 units, and -1.875 - 2.8125 = -4.6875.
		Assert.Equal(-4.6875f, zoom.transform.position.x, 4);
	}

	[Fact]
	public void CamZoomAndMove2DTurnedOffDisablesItself()
	{
		CamZoomAndMove2D zoom = null;
		Engine.Start(("Camera", () =>
		{
			zoom = new GameObject("Camera").AddComponent<CamZoomAndMove2D>();
			zoom.isZandM = false;
		}));
		// No frame has run when Engine.Start returns, so neither Start nor Update has been called.
		Assert.False(zoom.enabled);
	}

	[Fact]
	public void CircularColdDownFillsItsShareOfTheCircleClockwiseWhenRedrawn()
	{
		CircularColdDown cold = null;
		Engine.Start(("ColdDown", () => cold = new GameObject("ColdDown").AddComponent<CircularColdDown>()));
		Mesh mesh = cold.GetComponent<MeshFilter>().sharedMesh;
		Assert.NotNull(cold.GetComponent<MeshRenderer>());
		// Before any frame, the fan holds a centre and five rim points, all at the top, in four
		// triangles (12 indices).
		Assert.Equal(new[] { Vector3.zero, Vector3.up, Vector3.up, Vector3.up, Vector3.up, Vector3.up }, mesh.vertices);
		Assert.Equal(12, mesh.triangles.Length);
		cold.precent = 0.6f;
		Engine.Frame(0.1f);
		// 0.6 of a turn clockwise from up is 216°. The rim points are up, up, right (90°), down
		// (180°) and (sin 216°, cos 216°) = (-0.5878, -0.8090).
		Assert.Equal(new[] { Vector3.zero, Vector3.up, Vector3.up, Vector3.right, Vector3.up * -1 }, mesh.vertices.Take(5));
		Assert.Equal(-0.5878f, mesh.vertices[5].x, 4);
		Assert.Equal(-0.8090f, mesh.vertices[5].y, 4);
		// Each UV is ((x + 1) / 2, (y + 1) / 2), so right gives (1, 0.5), down gives (0.5, 0) and
		// the last point gives (0.2061, 0.0955).
		Assert.Equal(new[] { new Vector2(1, 0.5f), new Vector2(0.5f, 0) }, mesh.uv.Skip(3).Take(2));
		Assert.Equal(0.2061f, mesh.uv[5].x, 4);
		Assert.Equal(0.0955f, mesh.uv[5].y, 4);
		// A fan on a filter that already holds a mesh redraws that mesh.
		GameObject other = new GameObject("Other");
		other.AddComponent<MeshFilter>().sharedMesh = mesh;
		other.AddComponent<CircularColdDown>().precent = 0.25f;
		other.SendMessage("OnDrawGizmosSelected");
		Assert.Equal(new[] { Vector3.up, Vector3.right }, mesh.vertices.Skip(3).Take(2));
		Assert.Equal(1, mesh.vertices[5].x, 4);
	}
}
