using UnityEngine;
using Xunit;

namespace Tests
{
    public class GamePlayProcessTests
    {
        [Theory]
        [InlineData(0f, Mathf.PI)]
        [InlineData(Mathf.PI / 4, 3 * Mathf.PI / 4)]
        [InlineData(-3 * Mathf.PI / 4, -Mathf.PI / 4)]
        public void AngleIsMirroredAcrossTheVerticalAxis(float angle, float mirrored)
        {
            Assert.Equal(mirrored, GamePlayProcess.CaculateAngle(angle), 4);
        }

        [Fact]
        public void IntersectionGivesEitherMeetingPoint()
        {
            Vector2 right = GamePlayProcess.FindCircleIntersection(0, 0, 5, 8, 0, 5, true);
            Vector2 left = GamePlayProcess.FindCircleIntersection(0, 0, 5, 8, 0, 5, false);
            Assert.Equal(new Vector2(4, -3), right);
            Assert.Equal(new Vector2(4, 3), left);
        }

        [Fact]
        public void CirclesThatDoNotMeetGiveAPointBetweenTheCentres()
        {
            Vector2 p = GamePlayProcess.FindCircleIntersection(0, 0, 1, 10, 0, 1, true);
            Assert.False(float.IsNaN(p.x) || float.IsNaN(p.y));
            Assert.Equal(0f, p.y);
            Assert.InRange(p.x, 0f, 10f);
        }
    }
}
