/*
 * Keeps a copy of a position taken at construction; Vector3 is a struct, so later moves of the
 * source do not change it.
 */
namespace Assets.Scripts.Global {
    using UnityEngine;

    public class GameObjectWrapper {
        private readonly Vector3 position;

        public GameObjectWrapper(Vector3 position) {
            this.position = position;
        }

        public Vector3 Position {
            get { return position; }
        }

    }
}
