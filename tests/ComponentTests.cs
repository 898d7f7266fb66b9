using System;
using System.Collections.Generic;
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
		Assert.Same(scores, Tools.InsertScore(scores, 50));
		Assert.Equal(new[] { 90, 50, 50, 20 }, scores);
		Assert.Equal(new[] { 100, 90, 50, 50, 20, 5 }, Tools.InsertScore(Tools.InsertScore(scores, 100), 5));
	}

	[Fact]
	public void InsertScoreCutsAtTenOrTheGivenLength()
	{
		List<int> ten = new List<int> { 10, 9, 8, 7, 6, 5, 4, 3, 2, 1 };
		Assert.Equal(new[] { 10, 9, 8, 7, 6, 5, 5, 4, 3, 2 }, Tools.InsertScore(ten, 5));
		Assert.Equal(10, Tools.InsertScore(ten, 0).Count);
		Assert.Equal(new[] { 7, 5 }, Tools.InsertScore(new List<int> { 5, 3 }, 7, 2));
		Assert.Equal(new[] { 5, 3 }, Tools.InsertScore(new List<int> { 5, 3 }, 1, 2));
	}

	[Fact]
	public void InsertScoreRefusesANullListAndALengthBelowOne()
	{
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
			Assert.Equal(i < 3 ? 1 : -1, t.x, 4);
			Assert.Equal(0, t.y, 4);
			Assert.Equal(0, t.z, 4);
			Assert.Equal(i < 3 ? -1 : 1, t.w);
		}
	}
}
