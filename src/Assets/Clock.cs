/*
 * Shows the current local time as hours and minutes on a TextMeshPro UGUI label on the same
 * GameObject. Start binds the label once, and Update rewrites its text every frame.
 */
using System;
using UnityEngine;
using TMPro;

[OPS.Obfuscator.Attribute.NotObfuscatedCause("Class: Obfuscation of MonoBehaviours in Unity Assemblies got deactivated by settings.")]
[OPS.Obfuscator.Attribute.NotObfuscatedCause("Namespace: Obfuscation of MonoBehaviours in Unity Assemblies got deactivated by settings.")]
public class Clock : MonoBehaviour {

    [OPS.Obfuscator.Attribute.NotObfuscatedCause("Because of compatibility component: Unity - Compatibility : The class is a Unity class (MonoBehaviour/...) and the setting 'Obfuscate Public unity fields' is deactivated.")]
    [OPS.Obfuscator.Attribute.NotObfuscatedCause("Because of your defined Field obfuscation settings.")]
    public TextMeshProUGUI timeText;
    [OPS.Obfuscator.Attribute.NotObfuscatedCause("Because of compatibility component: Unity - Compatibility : Is MonoBehaviour Method.")]
    [OPS.Obfuscator.Attribute.NotObfuscatedCause("Because of your defined Method obfuscation settings.")]
    private void Update()
    {
        // HH is the 24-hour clock, so 2:05 PM shows as "14:05". The text is rebuilt every frame
        // even when the minute has not changed.
        timeText.text = DateTime.Now.ToString("HH:mm");
    }
    [OPS.Obfuscator.Attribute.NotObfuscatedCause("Because of compatibility component: Unity - Compatibility : Is MonoBehaviour Method.")]
    [OPS.Obfuscator.Attribute.NotObfuscatedCause("Because of your defined Method obfuscation settings.")]
    private void Start()
    {
        // Replaces any label assigned in the Inspector with the TextMeshProUGUI on this same
        // GameObject. Unity runs Start before the first Update, so the label is bound before it is
        // written.
        timeText = GetComponent<TextMeshProUGUI>();
    }
}
