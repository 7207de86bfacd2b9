/*
 * Passes trigger-zone contacts with objects that carry an IInterractable component on to
 * subscribed handlers. Init adds the enter and exit handlers to the events. Unity's OnTriggerEnter
 * and OnTriggerExit look up the component on the other collider and raise the matching event with
 * it. Colliders without the component are ignored.
 */
using System;
using UnityEngine;

/// <summary>
/// Класс для поиска интерактивных объектов и вызов корязобых методов
/// при входе в триггер зону мидконтроллера игрока 
/// </summary>
public class InterractableSercher : MonoBehaviour {
	
    // Метод вызываемый при входе в триггер
    public event Action<IInterractable> OnObjectEnter;
    // Метод вызываемый при выходе из триггер
    public event Action<IInterractable> OnObjectExit;

    /// <summary>
    /// Добавление методов на выполнение
    /// </summary>
    /// <param name="OnEnter">Метод, выполняющийся при входе</param>
    /// <param name="OnExit">Метод, выполняющийся при выходе</param>
    public void Init(Action<IInterractable> OnEnter, Action<IInterractable> OnExit)
    {
        // Handlers are added, not replaced, so calling Init twice makes each handler run twice per
        // contact.
        this.OnObjectEnter += OnEnter;
        this.OnObjectExit += OnExit;
    }

    /// <summary>
    /// Событие при вызходе объекта в триггер
    /// </summary>
    /// <param name="trigger">Триггер</param>
    private void OnTriggerEnter(Collider trigger)
    {
        // GetComponent with an interface type finds any component on the collider's object that
        // implements it.
        IInterractable interactable = trigger.GetComponent<IInterractable>();

        if (interactable != null)
        {
            if (this.OnObjectEnter!= null)
            {
                this.OnObjectEnter(interactable);
            }

        }
    }

    /// <summary>
    /// Событие при выходе объекта из триггера
    /// </summary>
    /// <param name="trigger">Триггер</param>
    private void OnTriggerExit(Collider trigger)
    {
        IInterractable interactable = trigger.GetComponent<IInterractable>();

        if (interactable != null)
        {
            if (this.OnObjectExit!= null)
            {
                this.OnObjectExit(interactable);
            }
        }
    }
}
