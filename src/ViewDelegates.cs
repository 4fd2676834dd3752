/*
 * Callback signatures for UI code: handlers taking nothing, a bool, two bools, an int, a string, a
 * Button or a GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public delegate void RegisterBool(bool b);

public delegate void RegisterButton(Button btn);

public delegate void RegisterGameObj(GameObject go);

public delegate void RegisterName(string btnName);

public delegate void RegisterNull();

public delegate void RegisterNum(int num);

public delegate void RegisterTwoBool(bool b, bool b2);

public delegate void VoidDelegate(GameObject go);
