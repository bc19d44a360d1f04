/*
 * Declares a unit enumeration and an event-handler delegate type for this namespace.
 */
using System;
using System.Windows.Forms;

using MidaDex.Windows.Forms.Databar_Barcode;
namespace MidaDex.Windows.Forms.Databar_Barcode.PropertyPage
{
    /// <summary>
    /// Explicit values keep each unit's integer fixed when cast.
    /// </summary>
    public enum supportedUnits { cm = 0, inch = 1, display = 2}
    public delegate void ValueChangedEventHandler(object sender, EventArgs e);
}
