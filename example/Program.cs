// The host's part, as the Unity player does it for the game's scenes: creates the scripts, sets
// MainScript's public fields from name=value arguments as the inspector would, calls each
// script's Start() in order, then shows Chartboost as the game's scripts would.
using System;
using System.Reflection;
using UnityEngine;

MainScript main = new MainScript();
foreach(string argument in args) {
	string[] pair = argument.Split('=', 2);
	FieldInfo field = typeof(MainScript).GetField(pair[0]);
	field.SetValue(main, Convert.ChangeType(pair[1], field.FieldType));
}
foreach(MonoBehaviour script in new MonoBehaviour[] { new Splash(), main, new Ads() }) {
	script.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, null);
}
AdsMediator.Instance.showChartBoost();
