/*
 * These tests check AutoCoverPoint and AutoEnemyPoint on small layouts: which active markers each
 * one links to, which marker is nearest to a point, and how a selected cover colours its gizmo
 * lines. Markers are linked as they are added. UpdateCoverPoints and UpdateEnemyPoints rebuild the
 * lists after an object is deactivated.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CoverMarkerTests : SceneTest
{
    private static AutoCoverPoint Marker(string name, float x, float z)
    {
        return Add<AutoCoverPoint>(name, new Vector3(x, 0, z));
    }

    [Fact]
    public void EachActiveMarkerLinksTheOthersAndTheMenuRebuildsTheList()
    {
        AutoCoverPoint a = Marker("A", 0, 0), b = Marker("B", 10, 0), c = Marker("C", 0, 10);
        GameObject inactive = new GameObject("Inactive");
        inactive.SetActive(false);
        inactive.AddComponent<AutoCoverPoint>();

        Assert.Equal(new object[] { a, b, c }, AutoCoverPoint.CoverPoints.Cast<object>());
        Assert.Equal(new object[] { b, c }, a.connected.Cast<object>());
        Assert.Equal(new object[] { a, c }, b.connected.Cast<object>());
        Assert.Equal(new object[] { a, b }, c.connected.Cast<object>());

        c.gameObject.SetActive(false);
        // After C is deactivated, the rebuild leaves A linked only to B.
        a.UpdateCoverPoints();
        Assert.Equal(new object[] { b }, a.connected.Cast<object>());
    }

    [Fact]
    public void FindsTheNearestAndKeepsTheEarlierOnATie()
    {
        AutoCoverPoint a = Marker("A", 0, 0), b = Marker("B", 10, 0);
        Marker("C", 0, 10);

        // From (9, 0, 1), B is about 1.4 away and A about 9.1, so B wins.
        Assert.Same(b, AutoCoverPoint.FindClosestCover(new Vector3(9, 0, 1)));
        // From (5, 0, 0), A and B are both 5 away and C about 7.1, so the tie goes to A, which was
        // added first.
        Assert.Same(a, AutoCoverPoint.FindClosestCover(new Vector3(5, 0, 0)));
    }

    [Fact]
    public void TheSelectedMarkersLinesAreRedWhereAColliderLiesBetween()
    {
        AutoCoverPoint a = Marker("A", 0, 0);
        Marker("B", 10, 0);
        Marker("C", 0, 10);
        // The crate's centre lies on the segment from A to B, at distance 0, which is within
        // radius 1. The point on A's line to C nearest the crate is A itself, 5 away, so that line
        // stays green.
        Add<SphereCollider>("Crate", new Vector3(5, 0, 0)).radius = 1;

        a.OnDrawGizmosSelected();

        Assert.Equal(
            new[] { (Color.red, new Vector3(10, 0, 0)), (Color.green, new Vector3(0, 0, 10)) },
            Gizmos.drawings.Select(drawing => (drawing.color, drawing.to)));
    }
}

public class EnemyMarkerTests : SceneTest
{
    [Theory]
    [InlineData(30f, 20f, 1)]
    [InlineData(150f, 20f, 1)]
    [InlineData(100f, 150f, -1)]
    public void FindsTheNearestWithinAHundred(float first, float second, int expected)
    {
        // In the three cases the nearer marker is the second one at 20, the second one at 20, and
        // then the first one at exactly 100, which the test expects to count as too far.
        AutoEnemyPoint[] markers = { Add<AutoEnemyPoint>("First", new Vector3(first, 0, 0)), Add<AutoEnemyPoint>("Second", new Vector3(second, 0, 0)) };

        Assert.Equal(expected < 0 ? null : markers[expected], AutoEnemyPoint.FindClosestEnemy(new Vector3(0, 0, 0)));
        Assert.Equal(new object[] { markers[1] }, markers[0].connected.Cast<object>());

        markers[1].gameObject.SetActive(false);
        markers[0].UpdateEnemyPoints();
        Assert.Equal(new object[] { markers[0] }, AutoEnemyPoint.EnemyPoints.Cast<object>());
    }
}
