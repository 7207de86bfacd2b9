/*
 * Lets animation events, which can only call methods by name on the animated object, reach up to
 * six delegates supplied at runtime. Init stores the delegates in order and records their method
 * names in _methods so the inspector shows what each slot calls. Method1 to Method6 each invoke
 * the delegate at the matching position. Init must run before any MethodN is called, because the
 * list is created there.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Данный класс необходим для организации вызова через аниматор методов 
/// объекта, к которому привязан аниматор. Список методов передаётся
/// через массив делегатов при иницилизации класса.
/// 
/// Callback-инвокер для вызова "повисших" делегатов через аниматор.
/// До 6.
/// Также через рефлексию в атрибуте _methods записыватся названия ссылаемых методов.
/// </summary>
public class AnimationEventRef : MonoBehaviour
{
    // Список ссылаемых методов
    List<Action> MethodsToCall;

    // Названия ссылаемых методов внесены в массив сторк для наглядного определение в редакторе
    [Header("Names of referred methods")]
    public string[] _methods;

    /// <summary>
    /// Инициализация методов
    /// </summary>
    /// <param name="methods">Методы, которые должны быть прикреплены к анимационному событию</param>
    public void Init(Action[] methods)
    {
        // Creates a new list, so a second Init call discards the delegates registered earlier
        // instead of appending to them.
        MethodsToCall = new List<Action>();
        MethodsToCall.AddRange(methods);
        _methods = new string[methods.Length];
        for (int i = 0; i < methods.Length; i++)
        {
            // Stores each delegate's method name at the same index as the delegate, so _methods[0]
            // names what Method1 calls.
            _methods[i] = methods[i].Method.Name;
        }
    }

    /// <summary>
    /// Вызыв метода 1
    /// </summary>
    public void Method1()
    {
        // The count check makes a call a no-op when too few delegates were registered; for
        // example, Method3 does nothing after Init with two delegates.
        if (MethodsToCall.Count >= 1)
        {
            MethodsToCall[0]();
        }
        else
        {
            return;
        }
    }

    /// <summary>
    ///  Вызыв метода 2
    /// </summary>
    public void Method2()
    {
        if (MethodsToCall.Count >= 2)
        {
            MethodsToCall[1]();
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Вызыв метода 3
    /// </summary>
    public void Method3()
    {
        if (MethodsToCall.Count >= 3)
        {
            MethodsToCall[2]();
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Вызыв метода 4
    /// </summary>
    public void Method4()
    {
        if (MethodsToCall.Count >= 4)
        {
            MethodsToCall[3]();
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Вызыв метода 5
    /// </summary>
    public void Method5()
    {
        if (MethodsToCall.Count >= 5)
        {
            MethodsToCall[4]();
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Выщыв метода 6
    /// </summary>
    public void Method6()
    {
        if (MethodsToCall.Count >= 6)
        {
            MethodsToCall[5]();
        }
        else
        {
            return;
        }
    }
}
