/*
 * Empty MonoBehaviour base class that CatcherGet derives from; it adds no behaviour.
 */
using UnityEngine;

public class CEffectEvent : MonoBehaviour
{
}
