// Stand-in for the MVC Controls Toolkit: only the members this site calls.
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;

namespace MVCControlsToolkit.Core
{
    public static class Extensions
    {
        // Makes the toolkit's binder MVC's default binder.
        public static void Register(string path, string setting)
        {
            ModelBinders.Binders.DefaultBinder = new ToolkitModelBinder();
        }
    }

    public class ToolkitModelBinder : DefaultModelBinder
    {
        // Binds the properties of the object's own class, not only those of the declared type.
        public override object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            object model = bindingContext.Model;
            if (model != null && model.GetType().IsSubclassOf(bindingContext.ModelType))
                bindingContext.ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(() => model, model.GetType());
            return base.BindModel(controllerContext, bindingContext);
        }

        // Creates the subclass of the declared type whose own properties the form posts.
        protected override object CreateModel(ControllerContext controllerContext, ModelBindingContext bindingContext, Type modelType)
        {
            Type type = modelType.Assembly.GetTypes().FirstOrDefault(t => t.IsSubclassOf(modelType) && t.GetProperties()
                .Any(p => p.DeclaringType == t && bindingContext.ValueProvider.ContainsPrefix(bindingContext.ModelName + "." + p.Name)));
            if (type == null)
                return base.CreateModel(controllerContext, bindingContext, modelType);
            object model = Activator.CreateInstance(type);
            bindingContext.ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(() => model, type);
            return model;
        }
    }
}

namespace MVCControlsToolkit.ActionFilters
{
    // Places the toolkit's scripts; this site's views emit none, so it has nothing to move.
    public class PlaceJavascriptAttribute : ActionFilterAttribute
    {
    }
}

namespace MVCControlsToolkit.DataAnnotations
{
    // NullDisplayText is shown for a null value.
    public class FormatAttribute : DisplayFormatAttribute
    {
    }
}
