/*
 * Holds obstacle identifiers as public static strings whose values spell their own field names,
 * and groups them into difficulty lists plus three merged lists. Static initializers run top to
 * bottom, so each list reads names already assigned and the merged lists copy lists already built.
 * All fields and lists are public and writable. The merged lists are snapshots made by ToList at
 * type initialization, so later edits to a tier list do not reach them.
 */
using System.Collections.Generic;
using System.Linq;

namespace Gameplay.Level {
    public static class ObstacleNames {
        /// <summary>
        /// Lists capture these values when they are built, so reassigning a field at run time
        /// leaves every list holding the old text. Both pyramid names are in MediumObstacles.
        /// </summary>
        public static string BlockWallsPyramid                  = "BlockWallsPyramid";
        public static string RotatingBlockWallsPyramid          = "RotatingBlockWallsPyramid";
        
        /// <summary>
        /// BlockCrossBigLarge is in both VeryEasyObstacles and MediumObstacles, and
        /// RotatingBlockCrossBigLarge is in both EasyObstacles and MediumObstacles. The two names
        /// without Large are in HardObstacles.
        /// </summary>
        public static string BlockCrossBig                      = "BlockCrossBig";
        public static string BlockCrossBigLarge                 = "BlockCrossBigLarge";
        public static string RotatingBlockCrossBig              = "RotatingBlockCrossBig";
        public static string RotatingBlockCrossBigLarge         = "RotatingBlockCrossBigLarge";
        
        /// <summary>
        /// The Large rotating double is in EasyObstacles and MediumObstacles, so it appears twice
        /// in EasyAndMediumObstacles. BlockCrossDoubleLarge is in MediumPlusObstacles and the other
        /// two are in HardObstacles.
        /// </summary>
        public static string BlockCrossDouble                   = "BlockCrossDouble";
        public static string BlockCrossDoubleLarge              = "BlockCrossDoubleLarge";
        public static string RotatingBlockCrossDouble           = "RotatingBlockCrossDouble";
        public static string RotatingBlockCrossDoubleLarge      = "RotatingBlockCrossDoubleLarge";
        
        /// <summary>
        /// RotatingBlockCrossSmallLarge is in InitialObstacles, BlockCrossSmallLarge is in
        /// VeryEasyObstacles and MediumObstacles, and both names without Large are in
        /// EasyObstacles.
        /// </summary>
        public static string RotatingBlockCrossSmall            = "RotatingBlockCrossSmall";
        public static string RotatingBlockCrossSmallLarge       = "RotatingBlockCrossSmallLarge";
        public static string BlockCrossSmall                    = "BlockCrossSmall";
        public static string BlockCrossSmallLarge               = "BlockCrossSmallLarge";
        
        public static string BlockFiveSpike                     = "BlockFiveSpike";
        
        /// <summary>
        /// Four of these left oblique names are in EasyObstacles. The large spike variants split,
        /// with 1 in MediumPlusObstacles and 2 in VeryEasyObstacles, so a higher numeral does not
        /// mean a harder list.
        /// </summary>
        public static string BlockObliqueWallsLeft1             = "BlockObliqueWallsLeft1";
        public static string BlockObliqueWallsLeftLarge1        = "BlockObliqueWallsLeftLarge1";
        public static string BlockObliqueWallsLeftLarge2        = "BlockObliqueWallsLeftLarge2";
        public static string BlockObliqueWallsLeftSpike1        = "BlockObliqueWallsLeftSpike1";
        public static string BlockObliqueWallsLeftSpikeLarge1   = "BlockObliqueWallsLeftSpikeLarge1";
        public static string BlockObliqueWallsLeftSpikeLarge2   = "BlockObliqueWallsLeftSpikeLarge2";

        /// <summary>
        /// These right oblique names spread over four lists. Large1 and LargeSpike1 are in
        /// InitialObstacles, and DoubleLarge and LargeSpike2 are in both VeryEasyObstacles and
        /// MediumObstacles. Double and LargeColumns are in MediumPlusObstacles.
        /// </summary>
        public static string BlockObliqueWallsRightDouble       = "BlockObliqueWallsRightDouble";
        public static string BlockObliqueWallsRightDoubleLarge  = "BlockObliqueWallsRightDoubleLarge";
        public static string BlockObliqueWallsRightLarge1       = "BlockObliqueWallsRightLarge1";
        public static string BlockObliqueWallsRightLargeColumns = "BlockObliqueWallsRightLargeColumns";
        public static string BlockObliqueWallsRightLargeSpike1  = "BlockObliqueWallsRightLargeSpike1";
        public static string BlockObliqueWallsRightLargeSpike2  = "BlockObliqueWallsRightLargeSpike2";

        /// <summary>
        /// The plain zigzag is in HardObstacles, the Large one in MediumPlusObstacles.
        /// </summary>
        public static string BlockObliqueWallsZigzag            = "BlockObliqueWallsZigzag";
        public static string BlockObliqueWallsZigzagLarge       = "BlockObliqueWallsZigzagLarge";
        
        /// <summary>
        /// Single is in InitialObstacles, 1 is in VeryEasyObstacles, and 2 and 3 are in
        /// EasyObstacles.
        /// </summary>
        public static string BlockVerticalLogSingle             = "BlockVerticalLogSingle";
        public static string BlockVerticalLog1                  = "BlockVerticalLog1";
        public static string BlockVerticalLog2                  = "BlockVerticalLog2";
        public static string BlockVerticalLog3                  = "BlockVerticalLog3";
        
        /// <summary>
        /// Both non-Large vertical walls are in VeryHardObstacles, while Large1 is in
        /// MediumPlusObstacles and Large2 in MediumObstacles.
        /// </summary>
        public static string BlockVerticalWalls1                = "BlockVerticalWalls1";
        public static string BlockVerticalWallsLarge1           = "BlockVerticalWallsLarge1";
        public static string BlockVerticalWallsLarge2           = "BlockVerticalWallsLarge2";
        public static string BlockVerticalWalls2                = "BlockVerticalWalls2";
        
        /// <summary>
        /// Walls1 and WallsLarge1 are in InitialObstacles, Walls2 in VeryEasyObstacles and
        /// WallsLarge2 in EasyObstacles. Long, LongLarge and LongDoubleLarge are in HardObstacles,
        /// but LongDouble alone is in VeryHardObstacles.
        /// </summary>
        public static string BlockWalls1                        = "BlockWalls1";
        public static string BlockWalls2                        = "BlockWalls2";
        public static string BlockWallsLarge1                   = "BlockWallsLarge1";
        public static string BlockWallsLarge2                   = "BlockWallsLarge2";
        public static string BlockWallsLong                     = "BlockWallsLong";
        public static string BlockWallsLongLarge                = "BlockWallsLongLarge";
        public static string BlockWallsLongDouble               = "BlockWallsLongDouble";
        public static string BlockWallsLongDoubleLarge          = "BlockWallsLongDoubleLarge";
        
        /// <summary>
        /// Spike1 and Spike2 are in VeryEasyObstacles, SpikeLarge1 in InitialObstacles, and
        /// SpikeLarge2 and SpikeLarge3 in EasyObstacles.
        /// </summary>
        public static string BlockWallsSpike1                   = "BlockWallsSpike1";
        public static string BlockWallsSpike2                   = "BlockWallsSpike2";
        public static string BlockWallsSpikeLarge1              = "BlockWallsSpikeLarge1";
        public static string BlockWallsSpikeLarge2              = "BlockWallsSpikeLarge2";
        public static string BlockWallsSpikeLarge3              = "BlockWallsSpikeLarge3";
        
        /// <summary>
        /// Boxed names 1 and 2 are in VeryHardObstacles, the Large one in MediumPlusObstacles.
        /// </summary>
        public static string BoxedFallingBalls1                 = "BoxedFallingBalls1";
        public static string BoxedFallingBallsLarge             = "BoxedFallingBallsLarge";

        public static string BoxedFallingBalls2                 = "BoxedFallingBalls2";

        /// <summary>
        /// Log is in EasyObstacles, LogSet in HardObstacles.
        /// </summary>
        public static string Log                                = "Log";
        public static string LogSet                             = "LogSet";
        
        public static string TriangleFallingBalls2              = "TriangleFallingBalls2";

        /// <summary>
        /// The two single cannons are in HardObstacles, the double one in VeryHardObstacles.
        /// </summary>
        public static string CannonBigLeft                      = "CannonBigLeft";
        public static string CannonBigRight                     = "CannonBigRight";
        public static string CannonBigDouble                    = "CannonBigDouble";
        
        /// <summary>
        /// Shape1 to Shape5 are in EasyObstacles, the two Small shapes in InitialObstacles, and
        /// Shape6 in HardObstacles.
        /// </summary>
        public static string Shape1                             = "Shape1";
        public static string Shape1Small                        = "Shape1Small";
        public static string Shape2                             = "Shape2";
        public static string Shape3                             = "Shape3";
        public static string Shape3Small                        = "Shape3Small";
        public static string Shape4                             = "Shape4";
        public static string Shape5                             = "Shape5";
        public static string Shape6                             = "Shape6";
        
        public static string MovingSelfTargetBig4Balls          = "MovingSelfTargetBig4Balls";
        public static string MovingSelfTargetBig2Balls          = "MovingSelfTargetBig2Balls";
        public static string MovingSelfTargetSmall2Balls        = "MovingSelfTargetSmall2Balls";

        /// <summary>
        /// MovingRunningBalls is in VeryHardObstacles, its 2Rows variant in MediumPlusObstacles,
        /// and the cubes in HardObstacles.
        /// </summary>
        public static string MovingRunningBalls                 = "MovingRunningBalls";
        public static string MovingRunningBalls2Rows            = "MovingRunningBalls2Rows";
        public static string MovingRunningCubes                 = "MovingRunningCubes";

        /// <summary>
        /// The giant falling name is in MediumObstacles, the triangle one in MediumPlusObstacles.
        /// </summary>
        public static string MovingSingleGiantFalling           = "MovingSingleGiantFalling";
        public static string MovingTriangleFallingBalls1        = "MovingTriangleFallingBalls1";

        /// <summary>
        /// The first two are in MediumPlusObstacles, the two ColumnsHolding names in HardObstacles.
        /// </summary>
        public static string ColumnsBigBalls                    = "ColumnsBigBalls";
        public static string LogAndSmallBalls                   = "LogAndSmallBalls";
        public static string ColumnsHoldingBalls                = "ColumnsHoldingBalls";
        public static string ColumnsHoldingSmallBalls           = "ColumnsHoldingSmallBalls";
        
        public static string MovingFallingBalls                 = "MovingFallingBalls";
        public static string MovingFallingBallsLeft             = "MovingFallingBallsLeft";
        public static string MovingFallingBallsRight            = "MovingFallingBallsRight";
        
        /// <summary>
        /// BlockOblique2Angles and BlocksAndBallsLarge are in EasyObstacles and BlocksCubesLarge1
        /// in VeryEasyObstacles. The 3AnglesLarge, BlocksCubesLarge2 and TShape names are in
        /// MediumObstacles.
        /// </summary>
        public static string BlockOblique2Angles                = "BlockOblique2Angles";
        public static string BlockObliqueWalls3AnglesLarge      = "BlockObliqueWalls3AnglesLarge";
        public static string BlocksAndBallsLarge                = "BlocksAndBallsLarge";
        public static string BlocksCubesLarge1                  = "BlocksCubesLarge1";
        public static string BlocksCubesLarge2                  = "BlocksCubesLarge2";
        public static string BlockTShapeWalls                   = "BlockTShapeWalls";
        public static string JumpingBalls                       = "JumpingBalls";
        
        /// <summary>
        /// BlocksAndBallsLargeSingle and BlockColumnsAndBalls are in VeryEasyObstacles.
        /// </summary>
        public static string LogAndBallsAndCubes                = "LogAndBallsAndCubes";
        public static string MovingFallingBallsAndLog           = "MovingFallingBallsAndLog";
        public static string Propeller                          = "Propeller";
        public static string BlocksAndBallsLargeSingle          = "BlocksAndBallsLargeSingle";
        public static string BlockColumnsAndBalls               = "BlockColumnsAndBalls";
        public static string BlockObliqueWallsLeftWithBalls     = "BlockObliqueWallsLeftWithBalls";
        
        /// <summary>
        /// Holds nine names, none of which appear in any other list, so none of them are in the
        /// merged lists.
        /// </summary>
        public static List<string> InitialObstacles = new List<string>() {
            BlockObliqueWallsRightLargeSpike1,
            BlockWallsLarge1,
            BlockVerticalLogSingle,
            BlockObliqueWallsRightLarge1,
            BlockWallsSpikeLarge1,
            RotatingBlockCrossSmallLarge,
            Shape1Small,
            Shape3Small,
            BlockWalls1,
        };

        /// <summary>
        /// Holds twelve names. Four of them, BlockCrossSmallLarge, BlockCrossBigLarge,
        /// BlockObliqueWallsRightDoubleLarge and BlockObliqueWallsRightLargeSpike2, are also in
        /// MediumObstacles and reach the merged lists only through that list.
        /// </summary>
        public static List<string> VeryEasyObstacles = new List<string>() {
            BlockVerticalLog1,
            BlockCrossSmallLarge,
            BlockWallsSpike1,
            BlockWallsSpike2,
            BlockCrossBigLarge,
            BlockObliqueWallsRightDoubleLarge,
            BlockObliqueWallsLeftSpikeLarge2,
            BlockObliqueWallsRightLargeSpike2,
            BlockWalls2,
            BlockColumnsAndBalls,
            BlocksCubesLarge1,
            BlocksAndBallsLargeSingle,
        };

        /// <summary>
        /// Holds twenty-one names. It must stay above EasyAndMediumObstacles, because an
        /// initializer that ran first would find it still null and Concat would throw.
        /// </summary>
        public static List<string> EasyObstacles = new List<string>() {
            RotatingBlockCrossDoubleLarge,
            RotatingBlockCrossBigLarge,
            BlockCrossSmall,
            RotatingBlockCrossSmall,
            
            BlockObliqueWallsLeft1,
            BlockObliqueWallsLeftLarge1,
            BlockObliqueWallsLeftLarge2,
            BlockObliqueWallsLeftSpike1,
            
            BlockVerticalLog2,
            BlockVerticalLog3,
            
            BlockWallsLarge2,
            BlockWallsSpikeLarge2,

            Shape1,
            Shape2,
            Shape3,
            Shape4,
            Shape5,

            Log,
            
            BlockWallsSpikeLarge3,
            BlockOblique2Angles,
            BlocksAndBallsLarge,
        };

        /// <summary>
        /// Holds thirteen names. RotatingBlockCrossDoubleLarge and RotatingBlockCrossBigLarge are
        /// also in EasyObstacles, so they are counted twice in EasyAndMediumObstacles. This list
        /// feeds two of the merged lists.
        /// </summary>
        public static List<string> MediumObstacles = new List<string>() {
            BlockWallsPyramid,
            RotatingBlockWallsPyramid,
            
            BlockObliqueWallsRightLargeSpike2,
            MovingSingleGiantFalling,
    
            RotatingBlockCrossDoubleLarge,
            RotatingBlockCrossBigLarge,
            
            BlockVerticalWallsLarge2,
            
            BlockCrossBigLarge,
            BlockCrossSmallLarge,
            
            BlockObliqueWallsRightDoubleLarge,
            BlockTShapeWalls,
            BlockObliqueWalls3AnglesLarge,
            BlocksCubesLarge2
        };

        /// <summary>
        /// Holds eleven names that appear in no other list and in no merged list.
        /// </summary>
        public static List<string> MediumPlusObstacles = new List<string>() {
            BlockObliqueWallsRightDouble,
            BlockObliqueWallsZigzagLarge,
            BlockObliqueWallsLeftSpikeLarge1,
            BlockObliqueWallsRightLargeColumns,
            MovingTriangleFallingBalls1,
            BoxedFallingBallsLarge,
            BlockVerticalWallsLarge1,
            MovingRunningBalls2Rows,
            BlockCrossDoubleLarge,
            ColumnsBigBalls,
            LogAndSmallBalls
        };

        /// <summary>
        /// Holds nineteen names, used by both MediumAndHardObstacles and HardAndVeryHardObstacles.
        /// </summary>
        public static List<string> HardObstacles = new List<string>() {
            BlockCrossBig,
            RotatingBlockCrossBig,
            BlockCrossDouble,
            RotatingBlockCrossDouble,
            BlockObliqueWallsZigzag,
            BlockWallsLong,
            MovingRunningCubes,
            TriangleFallingBalls2,
            CannonBigLeft,
            CannonBigRight,
            LogSet,
            BlockWallsLongLarge,
            BlockWallsLongDoubleLarge,
            MovingSelfTargetSmall2Balls,
            MovingSelfTargetBig2Balls,
            ColumnsHoldingBalls,
            Shape6,
            MovingFallingBalls,
            ColumnsHoldingSmallBalls,
        };

        /// <summary>
        /// Holds seven names, which reach a merged list only through HardAndVeryHardObstacles.
        /// </summary>
        public static List<string> VeryHardObstacles = new List<string>() {
            BlockVerticalWalls1,
            BlockVerticalWalls2,
            BlockWallsLongDouble,
            MovingRunningBalls,
            BoxedFallingBalls1,
            BoxedFallingBalls2,
            CannonBigDouble,
        };

        /// <summary>
        /// Concat keeps order and duplicates: the 21 easy names come first, then the 13 medium
        /// ones, for 34 entries.
        /// </summary>
        public static List<string> EasyAndMediumObstacles = EasyObstacles.Concat(MediumObstacles).ToList();
        
        /// <summary>
        /// 13 medium plus 19 hard names give 32 entries, and 19 hard plus 7 very hard give 26.
        /// Neither pair shares a name, so nothing repeats in these two lists.
        /// </summary>
        public static List<string> MediumAndHardObstacles = MediumObstacles.Concat(HardObstacles).ToList();
        public static List<string> HardAndVeryHardObstacles = HardObstacles.Concat(VeryHardObstacles).ToList();
    }
}
