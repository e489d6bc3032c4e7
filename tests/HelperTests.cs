/*
 * Checks the MadLevelManager helpers MadMatrix, MadHashCode and MadGameObject directly against the
 * engine types, without loading a scene. The matrix test fixes the order in which stacked
 * transforms act on a point. The hash test requires element order, and null versus empty, to
 * change the result. The object test covers parent activity, null checks and destroying an object
 * together with its children.
 */
using System.Collections.Generic;
using MadLevelManager;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class HelperTests
{
	[Fact]
	public void MadMatrixPreMultipliesAndRotatesAboutTheOrigin ()
	{
		Matrix4x4 matrix = Matrix4x4.identity;
		MadMatrix.Scale (ref matrix, 2, 2, 2);
		MadMatrix.Translate (ref matrix, 1, 0, 0);
		// The scale set first acts first: (1, 0, 0) scaled by 2 is (2, 0, 0), and moving it by 1
		// gives (3, 0, 0).
		Assert.Equal (new Vector3 (3, 0, 0), matrix.MultiplyPoint3x4 (new Vector3 (1, 0, 0)));

		matrix = Matrix4x4.identity;
		MadMatrix.Translate (ref matrix, 1, 0, 0);
		MadMatrix.Rotate (ref matrix, 0, 0, 90);
		// The origin is moved to (1, 0, 0) and then turned 90° about z around the origin, which
		// ends at (0, 1, 0).
		Vector3 turned = matrix.MultiplyPoint3x4 (Vector3.zero);
		Assert.Equal (0, turned.x, 5);
		Assert.Equal (1, turned.y, 5);
	}

	[Fact]
	public void MadHashCodeTellsOrderAndNullFromEmpty ()
	{
		MadHashCode ab = new MadHashCode (), ba = new MadHashCode (), none = new MadHashCode (), empty = new MadHashCode ();
		ab.AddEnumerable (new[] { 1, 2 });
		ba.AddEnumerable (new[] { 2, 1 });
		none.AddEnumerable (null);
		empty.AddEnumerable (new List<int> ());
		Assert.NotEqual (ab.GetHashCode (), ba.GetHashCode ());
		Assert.NotEqual (none.GetHashCode (), empty.GetHashCode ());
	}

	[Fact]
	public void MadGameObjectSeesParentsNullsAndDestroys ()
	{
		GameObject parent = new GameObject ("Parent"), child = new GameObject ("Child");
		child.transform.parent = parent.transform;
		parent.SetActive (false);
		// The child is itself active, but its parent is not.
		Assert.False (MadGameObject.IsActive (child));
		Assert.True (MadGameObject.AnyNull (parent, null));
		Assert.False (MadGameObject.AnyNull (parent, child));

		parent.SetActive (true);
		MadGameObject.SafeDestroy (parent);
		// The implicit bool is false once the object is destroyed. Find misses the child because
		// destroying a parent destroys its children as well.
		Assert.False (parent);
		Assert.Null (GameObject.Find ("Parent/Child"));
	}
}
