/*
 * Extends BaseJsonObj with an arr8 array of jdUidinforItem rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class jdUidinfor : BaseJsonObj
{
    public jdUidinforItem[] arr8;
}
