/*
 * Builds platforms from tile objects in one Init pass. Tiles come from the argument or from the
 * container's children, are sorted with Util.CompareX and are grouped into rows by exact local y.
 * Each row is split into PlatformCollider runs wherever the gap to the next tile is too wide. Each
 * collider then gets its own "Platform" object under the container, which takes the collider and
 * its tiles as children. The public lists are null until Init runs.
 */
using System.Collections.Generic;
using UnityEngine;
using Welnora.Core.Utils;

namespace Welnora.Core.Platformer2D
{
    public class TiledPlatformManager : MonoBehaviour
    {

        [SerializeField]
        private GameObject _container;
        [SerializeField]
        private bool _initOnAwake;
        public List<GameObject> AllTiles { get; private set; }
        public List<PlatformCollider> PlatformColliders { get; private set; }
        public List<Primitive2D> Platforms { get; private set; }
        private Dictionary<float, List<GameObject>> _platformsByYCoordinate;

        [SerializeField]
        private string _colliderTemplatePath = "Platforms/PlatformCollider";
        private bool _initialized;

        public void Init(List<GameObject> tiles = null, GameObject container = null)
        {
            // Init can run only once, so with _initOnAwake set, a later manual Init call also
            // throws.
            if (_initialized)
                throw new UnityException("Can't initialize twise.");

            if (container)
                _container = container;

            // Falls back to this object, so tiles are then read from its own children.
            if (!_container)
                _container = gameObject;

            // Tiles are collected before any colliders or platforms are added to the container, so
            // those new children are never treated as tiles.
            InitTiles(tiles);
            UpdateColliders();
            GroupPlatforms();

            _initialized = true;
        }

        void Awake()
        {
            if (_initOnAwake)
                Init();
        }

        private void InitTiles(List<GameObject> tiles)
        {
            if (tiles == null)
            {
                tiles = new List<GameObject>();
                foreach (Transform child in _container.transform)
                {
                    tiles.Add(child.gameObject);
                }
            }

            AllTiles = tiles;
            AllTiles.Sort(new Util.CompareX());
        }

        private void UpdateColliders()
        {
            CreatePlatforms();
            CreatePlatformColliders();
        }

        private void CreatePlatforms()
        {
            _platformsByYCoordinate = new Dictionary<float, List<GameObject>>();
            foreach (var tile in AllTiles)
            {
                // Rows are keyed by exact float value, so tiles at 1.0 and 1.0001 land in separate
                // rows.
                float platformYCoordinate = tile.transform.localPosition.y;
                List<GameObject> platformParts;
                if (!_platformsByYCoordinate.TryGetValue(platformYCoordinate, out platformParts))
                {
                    platformParts = new List<GameObject>();
                    _platformsByYCoordinate[platformYCoordinate] = platformParts;
                }
                // Tiles enter each row in the sorted order of AllTiles, which
                // PlatformCollider.AddPart relies on.
                platformParts.Add(tile);
            }
        }

        private PlatformCollider CreatePlatform()
        {
            var platform = Util.Create<PlatformCollider>(_colliderTemplatePath);
            _container.AddChild(platform.gameObject);
            // PlatformColliders must already exist here, which CreatePlatformColliders ensures
            // before its first call.
            PlatformColliders.Add(platform);

            return platform;
        }

        private void CreatePlatformColliders()
        {
            PlatformColliders = new List<PlatformCollider>();
            foreach (float platformYCoordinate in _platformsByYCoordinate.Keys)
            {
                var platformCollider = CreatePlatform();
                _platformsByYCoordinate[platformYCoordinate].ForEach(platformPart =>
                {
                    // A rejected tile starts a new collider. With part width 1, a row at x 0, 1, 2
                    // and 5 gives one collider for the first three tiles and another for the tile
                    // at 5.
                    if (!platformCollider.AddPart(platformPart))
                    {
                        platformCollider = CreatePlatform();
                        platformCollider.AddPart(platformPart);
                    }
                });
            }
        }

        private void GroupPlatforms()
        {
            Platforms = new List<Primitive2D>();
            PlatformColliders.ForEach(collider =>
            {
                var platform = new GameObject("Platform").AddComponent<Primitive2D>();
                _container.AddChild(platform.gameObject);
                // Placed at the collider's position before the collider and its tiles are moved
                // under it.
                platform.position = collider.position;
                platform.addChild(collider, true);
                platform.addChildren(collider.Parts, true);
                Platforms.Add(platform);
            });
        }
    }

}
