/*
 * Runs the input interpreters: a static instance reference is set on Awake, and each Update calls
 * Interpret on every interpreter in the list, in list order. A static table holds the named
 * control mappings. Setting TouchInputEnabled stores the flag and pushes it to all interpreters
 * listed at that moment.
 */
using System.Collections.Generic;
using UnityEngine;

public class InputController : MonoBehaviour
{
    public static InputController obj = null;

    public class Mapping
    {
        public bool MappingInUse;
        public string MappingName;
        public string ButtonName;

        public Mapping(bool mappingInUse, string mappingName, string buttonName)
        {
            MappingInUse = mappingInUse;
            MappingName = mappingName;
            ButtonName = buttonName;
        }
    }

    /// <summary>
    /// Keyed by mapping id; every entry starts in use, with a display name and a button name.
    /// </summary>
    public static Dictionary<string, Mapping> MappingNames = new Dictionary<string, Mapping>()
    {
        { "BASE", new Mapping(true, "Turn base", "J") },
        { "ELBOW", new Mapping(true, "Turn elbow", "K") },
        { "WRIST", new Mapping(true, "Turn wrist", "L") }
    };

    public List<InputInterpreter> InputInterpreters = new List<InputInterpreter>();

    private bool _touchInputEnabled = false;
    public bool TouchInputEnabled
    {
        get
        {
            return _touchInputEnabled;
        }
        set
        {
            _touchInputEnabled = value;
            foreach (InputInterpreter interpreter in InputInterpreters)
            {
                // An interpreter added after this setter runs does not get the flag from here.
                interpreter.SetTouchInput(_touchInputEnabled);
            }
        }
    }

    void Awake()
    {
        obj = this;
    }

    void Update()
    {
        foreach (InputInterpreter interpreter in InputInterpreters)
        {
            interpreter.Interpret();
        }
    }
}
