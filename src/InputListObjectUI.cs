/*
 * A list row that carries a text input field alongside its label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.EventSystems;
using TMPro;
public class InputListObjectUI:ListObjectBaseUI
{

    public TMP_InputField InputField;




}
