// STAND-IN for AjaxControlToolkit (the library can't be had here), written for this project; it is
// not the real library. This file only names the tag prefix that designers suggest for the controls.
using System.Web.UI;

[assembly: TagPrefix("AjaxControlToolkit", "ajaxToolkit")]
