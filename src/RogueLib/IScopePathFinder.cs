/*
 * Queries that a scope needs from the map: stepability rules for throwing and flying, floor-kind
 * checks at a POINT, and access to the PathFinder.
 */
using UnityEngine;

namespace RogueLib
{
    public interface IScopePathFinder
    {
        PathFinder.Stepable StepThrowableNow();

        PathFinder.Stepable StepThrowable();

        PathFinder.Stepable StepFlyable();

        bool FloorIsAisle(POINT p);

        bool FloorIsFlyable(POINT p);

        bool FloorIsAnywhere(POINT p);

        bool FloorIsRoom(POINT p);

        PathFinder GetPathFinder();
    }
}
