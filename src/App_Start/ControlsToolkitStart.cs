/*
 * Runs before application start through a WebActivator attribute, registering the
 * MVCControlsToolkit with a null first argument and the "Standard" name, then adding a
 * PlaceJavascriptAttribute to the global MVC filters.
 */
using System.Web;
using System.Web.UI;
using WebActivator;
using MVCControlsToolkit.ActionFilters;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;

[assembly: WebActivator.PreApplicationStartMethod(typeof(MvcApplication1.App_Start.ControlsToolkitStart), "PreStart")]

namespace MvcApplication1.App_Start
{
    public static class ControlsToolkitStart
    {
        public static void PreStart()
        {
            MVCControlsToolkit.Core.Extensions.Register(null, "Standard");
            System.Web.Mvc.GlobalFilters.Filters.Add(new PlaceJavascriptAttribute());
        }
    }
}
