/*
 * Builds a fixed table of level setups, one static factory per level, each returning a newly
 * allocated LevelConfig with a default RoadConfig and an ObstaclesConfig whose obstacle total,
 * GapSize and slot list are set in code. A slot either pins one named obstacle to a FixedIndex, or
 * asks for Count obstacles taken from one of the ObstacleNames groups. In every level here, the
 * slot counts add up to ObstaclesCount, with each pinned slot counting as one. Editing a slot
 * therefore means adjusting the total or another slot so that the sum still holds. The methods
 * share no state and need no call order, and nothing here maps a level number to a factory.
 */
using System.Collections.Generic;

namespace Gameplay.Level
{
    /// <summary>
    /// Holds no fields or caches, so each LevelN method stands alone. A new level follows the same
    /// two steps: build the LevelConfig with its ObstaclesConfig, then attach the ObstacleSlots
    /// list.
    /// </summary>
    public static class Levels
    {
        /// <summary>
        /// Mixes one pinned obstacle with a group draw. One fixed slot plus a slot with Count 2
        /// gives 1 + 2 = 3, which matches ObstaclesCount 3.
        /// </summary>
        public static LevelConfig Level1()
        {
            // The object initializer creates the ObstaclesConfig first. The slot assignment below
            // reads config.ObstaclesConfig, so it depends on that object already existing when the
            // initializer ends.
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 3,
                    GapSize = 100f,
                }
            };

            // The slot list is attached after construction through the config just built. The
            // fixed slot comes first here, and the group slot follows it.
            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    // This fixed slot sets FixedIndex 0 and FixedId to
                    // ObstacleNames.BlockFiveSpike, and it leaves Count and ObstacleIds unset. The
                    // next slot does the reverse: it sets Count and ObstacleIds and leaves
                    // FixedIndex unset.
                    FixedIndex = 0,
                    FixedId = ObstacleNames.BlockFiveSpike,
                },
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.InitialObstacles,
                }
            };

            // Every call builds new LevelConfig, RoadConfig, ObstaclesConfig and slot-list
            // objects. Changes a caller makes to those objects therefore do not carry into the
            // result of the next call.
            return config;
        }

        /// <summary>
        /// Has no fixed slot. A single slot with Count 3 from InitialObstacles fills all of
        /// ObstaclesCount 3 by itself.
        /// </summary>
        public static LevelConfig Level2()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 3,
                    GapSize = 100f,
                }
            };

            // The one slot's Count must equal ObstaclesCount on its own, because no other slot
            // contributes here.
            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 3,
                    ObstacleIds = ObstacleNames.InitialObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// Produces the same values as Level2: three from InitialObstacles in one slot. Any
        /// difference between the two levels would have to be written here.
        /// </summary>
        public static LevelConfig Level3()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 3,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 3,
                    ObstacleIds = ObstacleNames.InitialObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// Combines two groups for the first time: 2 from InitialObstacles plus 1 from
        /// VeryEasyObstacles, 2 + 1 = 3.
        /// </summary>
        public static LevelConfig Level4()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 3,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.InitialObstacles,
                },
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.VeryEasyObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// Shifts the split of Level4 toward the second group: 1 from InitialObstacles and 2 from
        /// VeryEasyObstacles, still totaling 3.
        /// </summary>
        public static LevelConfig Level5()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 3,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.InitialObstacles,
                },
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.VeryEasyObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// Raises ObstaclesCount to 4, and the slots supply 2 + 2 = 4. The total and one slot count
        /// changed together to keep the sum equal.
        /// </summary>
        public static LevelConfig Level6()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 4,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.InitialObstacles,
                },
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.VeryEasyObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// Builds the same makeup as Level5: 1 from InitialObstacles plus 2 from VeryEasyObstacles,
        /// total 3.
        /// </summary>
        public static LevelConfig Level7()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 3,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.InitialObstacles,
                },
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.VeryEasyObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// From this level on, no slot names InitialObstacles. Here 2 from VeryEasyObstacles and 1
        /// from EasyObstacles make 3.
        /// </summary>
        public static LevelConfig Level8()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 3,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.VeryEasyObstacles,
                },
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.EasyObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// Splits 4 obstacles evenly, 2 from VeryEasyObstacles and 2 from EasyObstacles. Level13
        /// and Level15 build the same values.
        /// </summary>
        public static LevelConfig Level9()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 4,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.VeryEasyObstacles,
                },
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.EasyObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// Returns to 3 obstacles with the same two groups as Level8, weighted the other way: 1
        /// from VeryEasyObstacles plus 2 from EasyObstacles.
        /// </summary>
        public static LevelConfig Level10()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 3,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.VeryEasyObstacles,
                },
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.EasyObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// A single slot of 3 from EasyObstacles fills ObstaclesCount 3 by itself.
        /// </summary>
        public static LevelConfig Level11()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 3,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 3,
                    ObstacleIds = ObstacleNames.EasyObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// A single slot of 4 from EasyObstacles, where Count equals ObstaclesCount 4.
        /// </summary>
        public static LevelConfig Level12()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 4,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 4,
                    ObstacleIds = ObstacleNames.EasyObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// Same values as Level9: 2 + 2 = 4 across VeryEasyObstacles and EasyObstacles.
        /// </summary>
        public static LevelConfig Level13()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 4,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.VeryEasyObstacles,
                },
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.EasyObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// Uses three slots totaling 4: 2 from VeryEasyObstacles, 1 from EasyObstacles and 1 from
        /// MediumObstacles. This is the first level whose slots name MediumObstacles.
        /// </summary>
        public static LevelConfig Level14()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 4,
                    GapSize = 100f,
                }
            };

            // Three slots each add their Count to the sum: 2 + 1 + 1 = 4, matching the
            // ObstaclesCount set above.
            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.VeryEasyObstacles,
                },
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.EasyObstacles,
                },
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.MediumObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// Same values as Level9 and Level13: 2 from VeryEasyObstacles and 2 from EasyObstacles.
        /// </summary>
        public static LevelConfig Level15()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 4,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.VeryEasyObstacles,
                },
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.EasyObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// First level to name EasyAndMediumObstacles: 2 from EasyObstacles plus 1 from that group,
        /// total 3.
        /// </summary>
        public static LevelConfig Level16()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 3,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.EasyObstacles,
                },
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.EasyAndMediumObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// 2 from EasyObstacles plus 2 from EasyAndMediumObstacles makes 4.
        /// </summary>
        public static LevelConfig Level17()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 4,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.EasyObstacles,
                },
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.EasyAndMediumObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// 1 from EasyObstacles plus 2 from MediumObstacles makes 3.
        /// </summary>
        public static LevelConfig Level18()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 3,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.EasyObstacles,
                },
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.MediumObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// 2 + 2 = 4 from EasyObstacles and MediumObstacles. This is the last level whose slots
        /// name EasyObstacles.
        /// </summary>
        public static LevelConfig Level19()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 4,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.EasyObstacles,
                },
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.MediumObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// A single slot of 3 from EasyAndMediumObstacles.
        /// </summary>
        public static LevelConfig Level20()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 3,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 3,
                    ObstacleIds = ObstacleNames.EasyAndMediumObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// A single slot of 4 from EasyAndMediumObstacles. Level25 builds the same values.
        /// </summary>
        public static LevelConfig Level21()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 4,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 4,
                    ObstacleIds = ObstacleNames.EasyAndMediumObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// Three slots of one each, 1 + 1 + 1 = 3, and the first level to name MediumPlusObstacles.
        /// VeryEasyObstacles appears again here and in the next two levels.
        /// </summary>
        public static LevelConfig Level22()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 3,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.VeryEasyObstacles,
                },
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.MediumObstacles,
                },
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.MediumPlusObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// 1 from VeryEasyObstacles, 2 from MediumObstacles and 1 from MediumPlusObstacles make 4.
        /// </summary>
        public static LevelConfig Level23()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 4,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.VeryEasyObstacles,
                },
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.MediumObstacles,
                },
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.MediumPlusObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// Keeps Level23's three groups but moves one obstacle from MediumObstacles to
        /// MediumPlusObstacles: 1 + 1 + 2 = 4.
        /// </summary>
        public static LevelConfig Level24()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 4,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.VeryEasyObstacles,
                },
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.MediumObstacles,
                },
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.MediumPlusObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// Same values as Level21: 4 from EasyAndMediumObstacles in one slot.
        /// </summary>
        public static LevelConfig Level25()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 4,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 4,
                    ObstacleIds = ObstacleNames.EasyAndMediumObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// 3 from MediumObstacles plus 1 from MediumPlusObstacles makes 4.
        /// </summary>
        public static LevelConfig Level26()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 4,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 3,
                    ObstacleIds = ObstacleNames.MediumObstacles,
                },
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.MediumPlusObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// 2 + 2 = 4 across MediumObstacles and MediumPlusObstacles.
        /// </summary>
        public static LevelConfig Level27()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 4,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.MediumObstacles,
                },
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.MediumPlusObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// 2 from EasyAndMediumObstacles plus 2 from MediumPlusObstacles makes 4. This is the last
        /// level naming EasyAndMediumObstacles.
        /// </summary>
        public static LevelConfig Level28()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 4,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.EasyAndMediumObstacles,
                },
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.MediumPlusObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// First level to name HardObstacles: 2 from MediumPlusObstacles plus 1 from HardObstacles
        /// makes 3.
        /// </summary>
        public static LevelConfig Level29()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 3,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.MediumPlusObstacles,
                },
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.HardObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// 1 from MediumObstacles, 2 from MediumPlusObstacles and 1 from HardObstacles make 4.
        /// </summary>
        public static LevelConfig Level30()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 4,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.MediumObstacles,
                },
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.MediumPlusObstacles,
                },
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.HardObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// 1 from MediumObstacles plus 3 from MediumPlusObstacles makes 4. This is the last level
        /// naming MediumObstacles.
        /// </summary>
        public static LevelConfig Level31()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 4,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.MediumObstacles,
                },
                new ObstacleSlot() {
                    Count = 3,
                    ObstacleIds = ObstacleNames.MediumPlusObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// 2 from MediumPlusObstacles plus 2 from HardObstacles makes 4. Level33 builds the same
        /// values.
        /// </summary>
        public static LevelConfig Level32()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 4,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.MediumPlusObstacles,
                },
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.HardObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// Same values as Level32: 2 from MediumPlusObstacles and 2 from HardObstacles.
        /// </summary>
        public static LevelConfig Level33()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 4,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.MediumPlusObstacles,
                },
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.HardObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// First level to name VeryHardObstacles. The slots give 2 from MediumPlusObstacles, 1 from
        /// HardObstacles and 1 from VeryHardObstacles, 2 + 1 + 1 = 4.
        /// </summary>
        public static LevelConfig Level34()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 4,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.MediumPlusObstacles,
                },
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.HardObstacles,
                },
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.VeryHardObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// Raises ObstaclesCount to 5, and the slots give 2 + 2 + 1 = 5 across MediumPlusObstacles,
        /// HardObstacles and VeryHardObstacles. Level37 repeats this.
        /// </summary>
        public static LevelConfig Level35()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 5,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.MediumPlusObstacles,
                },
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.HardObstacles,
                },
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.VeryHardObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// 3 from HardObstacles plus 1 from VeryHardObstacles makes 4, with no MediumPlusObstacles
        /// slot.
        /// </summary>
        public static LevelConfig Level36()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 4,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 3,
                    ObstacleIds = ObstacleNames.HardObstacles,
                },
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.VeryHardObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// Same values as Level35: 2 + 2 + 1 = 5 across the same three groups.
        /// </summary>
        public static LevelConfig Level37()
        {
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 5,
                    GapSize = 100f,
                }
            };

            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.MediumPlusObstacles,
                },
                new ObstacleSlot() {
                    Count = 2,
                    ObstacleIds = ObstacleNames.HardObstacles,
                },
                new ObstacleSlot() {
                    Count = 1,
                    ObstacleIds = ObstacleNames.VeryHardObstacles,
                }
            };

            return config;
        }

        /// <summary>
        /// Uses only fixed slots: twelve entries with FixedIndex 0 through 11, each index used
        /// once, matching ObstaclesCount 12. No slot here draws from a group.
        /// </summary>
        public static LevelConfig Level38()
        {
            // At 12, this is the largest total in the table; every other level uses 3, 4 or 5.
            LevelConfig config = new LevelConfig {
                RoadConfig = new RoadConfig(),
                ObstaclesConfig = new ObstaclesConfig {
                    ObstaclesCount = 12,
                    GapSize = 100f,
                }
            };

            // Entries are listed in FixedIndex order, each naming one ObstacleNames member. To
            // keep the sum equal to ObstaclesCount, changing the total means adding or removing an
            // entry and updating the indices to match.
            config.ObstaclesConfig.ObstacleSlots = new List<ObstacleSlot> {
                new ObstacleSlot() {
                    FixedIndex = 0,
                    FixedId = ObstacleNames.BlockColumnsAndBalls,
                },
                new ObstacleSlot() {
                    FixedIndex = 1,
                    FixedId = ObstacleNames.BlockOblique2Angles,
                },
                new ObstacleSlot() {
                    FixedIndex = 2,
                    FixedId = ObstacleNames.BlockObliqueWalls3AnglesLarge,
                },
                new ObstacleSlot() {
                    FixedIndex = 3,
                    FixedId = ObstacleNames.BlocksAndBallsLarge,
                },
                new ObstacleSlot() {
                    FixedIndex = 4,
                    FixedId = ObstacleNames.BlocksCubesLarge1,
                },
                new ObstacleSlot() {
                    FixedIndex = 5,
                    FixedId = ObstacleNames.BlockTShapeWalls,
                },
                new ObstacleSlot() {
                    FixedIndex = 6,
                    FixedId = ObstacleNames.JumpingBalls,
                },
                new ObstacleSlot() {
                    FixedIndex = 7,
                    FixedId = ObstacleNames.LogAndBallsAndCubes,
                },
                new ObstacleSlot() {
                    FixedIndex = 8,
                    FixedId = ObstacleNames.MovingFallingBallsAndLog,
                },
                new ObstacleSlot() {
                    FixedIndex = 9,
                    FixedId = ObstacleNames.Propeller,
                },
                new ObstacleSlot() {
                    FixedIndex = 10,
                    FixedId = ObstacleNames.TriangleFallingBalls2,
                },
                new ObstacleSlot() {
                    FixedIndex = 11,
                    FixedId = ObstacleNames.ColumnsBigBalls,
                }
            };

            // Like every factory here, returns objects built fresh on this call.
            return config;
        }
    }
}
