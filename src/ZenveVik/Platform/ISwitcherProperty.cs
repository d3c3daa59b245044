/*
 * Applies a stored property to a component of type U.
 */
using UnityEngine;

namespace ZenveVik.Platform {

    public interface ISwitcherProperty<U> where U : Component {

        void Apply(U component);
    }
}
