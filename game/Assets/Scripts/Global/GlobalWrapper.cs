/*
 * Keeps three references handed to the constructor and returns each unchanged through a read-only
 * property, with no null checks or copying.
 */
namespace Assets.Scripts.Global {
    using UnityEngine;
    using System.Collections.Generic;

    /// <summary>
    /// Bundles one object's snapshot with a name-to-position map.
    /// </summary>
    public class GlobalWrapper {
        private readonly GameObjectWrapper gameObjectWrapper;
        private readonly RigidbodyWrapper rigidbodyWrapper;
        /// <summary>
        /// Readonly stops only reassignment; the dictionary is the caller's own instance, so
        /// entries added or removed elsewhere show up through MapCoordinates.
        /// </summary>
        private readonly IDictionary<string, GameObjectWrapper> mapCoordinates;

        public GlobalWrapper(GameObjectWrapper gameObjectWrapper, RigidbodyWrapper rigidbodyWrapper, IDictionary<string, GameObjectWrapper> mapCoordinates) {
            this.gameObjectWrapper = gameObjectWrapper;
            this.rigidbodyWrapper = rigidbodyWrapper;
            this.mapCoordinates = mapCoordinates;
        }

        public GameObjectWrapper GameObjectWrapper {
            get { return gameObjectWrapper; }
        }

        public RigidbodyWrapper RigidbodyWrapper {
            get { return rigidbodyWrapper; }
        }

        public IDictionary<string, GameObjectWrapper> MapCoordinates {
            get { return mapCoordinates; }
        }
    }

}
