// The engine's part: loads the scene, runs Awake and Start, then passes the player's typed actions to the scripts.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Built once; each input line is then one command, until ReadLine returns null at end of input.
Scene.Build();
for (string line; (line = Console.ReadLine()) != null;)
{
    try
    {
        Run(line.Trim());
    }
    catch (Exception e)
    {
        // An invoked script's exception arrives wrapped in a TargetInvocationException, so its
        // inner message is the one printed.
        Console.WriteLine((e.InnerException ?? e).Message);
    }
}

static void Run(string line)
{
    // The line splits at the first space only, so "X.m a b" gives the value "a b".
    string[] words = line.Split(' ', 2);
    string value = words.Length > 1 ? words[1] : null;
    if (words[0] == "wait")
    {
        Engine.Wait(float.Parse(value, CultureInfo.InvariantCulture));
        return;
    }
    // Without a dot, IndexOf gives -1 and the slice throws, and the loop prints that error.
    int dot = words[0].IndexOf('.');
    string name = words[0][..dot], memberName = words[0][(dot + 1)..];
    GameObject gameObject = GameObject.Find(name);
    // With no GameObject of that name, one null owner runs the loop once with the name read as a
    // type, so only static members answer.
    object[] owners = gameObject != null ? gameObject.GetComponents<Component>() : new object[] { null };
    foreach (object owner in owners)
    {
        MemberInfo member = (owner?.GetType() ?? typeof(GUIMaster).Assembly.GetTypes().FirstOrDefault(t => t.Name == name))?.GetMember(memberName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).FirstOrDefault();
        if (member is MethodInfo method)
        {
            // Only the first parameter takes the value; the rest get their declared defaults, and
            // so do all of them when no value is given.
            object[] args = method.GetParameters().Select((p, i) => i == 0 && value != null ? Parse(value, p.ParameterType) : p.DefaultValue).ToArray();
            object result = method.Invoke(owner, args);
            if (method.ReturnType != typeof(void))
                Console.WriteLine(result);
            // The first component holding the member wins, and later ones are not tried.
            return;
        }
        if (member != null)
        {
            Access(owner, member, value);
            return;
        }
    }
    Console.WriteLine("Nothing named " + words[0]);
}

// A control shows and takes its text, isOn, value or fill; a GameObject its active state.
static void Access(object owner, MemberInfo member, string value)
{
    object current = member is FieldInfo field ? field.GetValue(owner) : ((PropertyInfo)member).GetValue(owner);
    FieldInfo shown = current is Component control
        ? new[] { "text", "isOn", "value", "fillAmount" }.Select(n => control.GetType().GetField(n)).FirstOrDefault(f => f != null)
        : null;
    if (current is GameObject gameObject)
    {
        if (value == null)
            Console.WriteLine(gameObject.activeSelf);
        else
            gameObject.SetActive(bool.Parse(value));
    }
    else if (shown != null)
        Access(current, shown, value);
    else if (value == null)
        Console.WriteLine(current);
    else
        ((FieldInfo)member).SetValue(owner, Parse(value, ((FieldInfo)member).FieldType));
}

// A component type is filled from a GameObject name, taking that object's first component of the
// type; other types go through Convert.ChangeType.
static object Parse(string value, Type type) => typeof(Component).IsAssignableFrom(type)
    ? GameObject.Find(value).GetComponent(type)
    : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
