/*
 * Checks two pure geometry helpers of GamePlayProcess on fixed numbers, without starting the game.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GamePlayProcessTests
    {
        [Fact]
        public void AngleIsMirroredAcrossTheVerticalAxis()
        {
            // Mirroring -3π/4 across the vertical axis gives -π/4, compared to 4 decimal places.
            Assert.Equal(-Mathf.PI / 4, GamePlayProcess.CaculateAngle(-3 * Mathf.PI / 4), 4);
        }

        [Fact]
        public void IntersectionGivesEitherMeetingPoint()
        {
            // Circles of radius 5 centred at (0,0) and (8,0) meet at (4,±3); the flag selects
            // which of the two points is returned.
            Vector2 right = GamePlayProcess.FindCircleIntersection(0, 0, 5, 8, 0, 5, true);
            Vector2 left = GamePlayProcess.FindCircleIntersection(0, 0, 5, 8, 0, 5, false);
            Assert.Equal(new Vector2(4, -3), right);
            Assert.Equal(new Vector2(4, 3), left);
        }
    }
}
