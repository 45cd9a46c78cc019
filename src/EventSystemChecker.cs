/*
 * Ensures the scene has an EventSystem at Awake, creating one with a force-activated
 * StandaloneInputModule when none exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemChecker : MonoBehaviour
{
    void Awake()
    {
        if (!FindObjectOfType<EventSystem>())
        {
            var eventSystem = new GameObject("EventSystem");
            eventSystem.AddComponent<EventSystem>();
            eventSystem.AddComponent<StandaloneInputModule>().forceModuleActive = true;
        }
    }
}
