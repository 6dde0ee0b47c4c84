/*
 * Game main frame; all of its behaviour comes from UIFrmBase.
 */
using UnityEngine;

public class uiGameMain : UIFrmBase {
}
