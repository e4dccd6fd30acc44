/*
 * Keeps open windows as a stack. ShowWindow builds a window's object inactive, adds the window
 * component for its type and its widgets, activates the object, and then calls Init and show.
 * Escape sends OnBack to the most recently opened window, and OnWindowClose removes a window from
 * the stack.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

public class WindowManager : MonoBehaviour
{
    private static WindowManager instance;
    private static List<WindowBase> windows = new List<WindowBase>();
    /// <summary>
    /// This is indexed by EGameWindow's numeric value, so its order must follow the enum:
    /// wnd_add_found (7) opens Window_BuyCoins, and wnd_invalid has no type.
    /// </summary>
    private static Type[] windowTypes = { null, typeof(Window_Settings), typeof(Window_Help), typeof(Window_Banner),
        typeof(Window_BonusByTimer), typeof(Window_BonusGame), typeof(Window_BonusMystery), typeof(Window_BuyCoins) };

    void Awake()
    {
        instance = this;
        // The list is static and outlives the manager, so a new manager empties it here.
        windows.Clear();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && windows.Count > 0)
            windows[windows.Count - 1].OnBack();
    }

    public static WindowBase ShowWindow(EGameWindow type, object init_params)
    {
        // A second window of a type whose OnlyOneInList is true is refused, and null is returned.
        if (windows.Exists(w => w.GetWindowType() == type && w.OnlyOneInList()))
            return null;

        GameObject go = NGUITools.AddChild(instance.gameObject);
        go.name = type.ToString();
        go.SetActive(false);
        WindowBase window = (WindowBase)go.AddComponent(windowTypes[(int)type]);
        AddWidgets(window, go);
        Window_BuyCoins buyCoins = window as Window_BuyCoins;
        if (buyCoins != null)
            AddWidgets(buyCoins.blankLine.gameObject.AddComponent<BuyWindowLine>(), buyCoins.blankLine.gameObject);
        go.SetActive(true);

        windows.Add(window);
        window.Init(init_params);
        window.show();
        return window;
    }

    // the window's prefab in its plainest form: a child with the widget that each of its fields names
    static void AddWidgets(MonoBehaviour owner, GameObject go)
    {
        foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (typeof(Component).IsAssignableFrom(field.FieldType) && field.GetValue(owner) == null)
            {
                GameObject child = NGUITools.AddChild(go);
                child.name = field.Name;
                // A Transform field gets the child's own Transform, since every object already has
                // one; fields of other types get a new component. Fields that were already set are
                // left as they are.
                field.SetValue(owner, field.FieldType == typeof(Transform) ? child.transform : child.AddComponent(field.FieldType));
            }
        }
    }

    public static void OnWindowClose(WindowBase window)
    {
        windows.Remove(window);
    }
}
