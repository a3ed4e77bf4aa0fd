using System;
// ReSharper disable InconsistentNaming

namespace CalroVex.InstrumentMercurySdt.Properties
{
    /// <summary>
    /// sets the default format string for each View
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcAreaMasterLocationFormatAttribute : Attribute
    {
        /// <summary>
        /// The format argument is dropped rather than stored. It survives only in the assembly's
        /// attribute metadata, which is where anything inspecting it must read it. AllowMultiple
        /// lets one assembly declare several location formats.
        /// </summary>
        public AspMvcAreaMasterLocationFormatAttribute(string format) { }
    }

    /// <summary>
    /// sets the default format string for each View
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcAreaPartialViewLocationFormatAttribute : Attribute
    {
        /// <summary>
        /// As above, the format exists only in metadata. No property exposes it at run time.
        /// </summary>
        public AspMvcAreaPartialViewLocationFormatAttribute(string format) { }
    }

    /// <summary>
    /// sets the default format string for each View
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcAreaViewLocationFormatAttribute : Attribute
    {
        /// <summary>
        /// Each format string is applied at assembly level, not to a single view.
        /// </summary>
        public AspMvcAreaViewLocationFormatAttribute(string format) { }
    }

    /// <summary>
    /// sets the default format string for each View
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcMasterLocationFormatAttribute : Attribute
    {
        /// <summary>
        /// Dropping the argument means adding a field would not change any existing declarations.
        /// </summary>
        public AspMvcMasterLocationFormatAttribute(string format) { }
    }

    /// <summary>
    /// sets the default format string for each View
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcPartialViewLocationFormatAttribute : Attribute
    {
        /// <summary>
        /// Several of these may appear in one assembly, one per format string.
        /// </summary>
        public AspMvcPartialViewLocationFormatAttribute(string format) { }
    }

    /// <summary>
    /// sets the default format string for each View
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AspMvcViewLocationFormatAttribute : Attribute
    {
        /// <summary>
        /// The constructor body must stay empty for this to remain a pure marker.
        /// </summary>
        public AspMvcViewLocationFormatAttribute(string format) { }
    }

    /// <summary>
    /// ASP.NET MVC attribute. When applied to a parameter of the attribute,
    /// indicates that this parameter is an MVC view that is used as master for the marked view.
    /// This attribute allows code completion and other MVC-specific features.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcMasterAttribute : Attribute { }

    /// <summary>
    /// ASP.NET MVC attribute. When applied to a parameter of the attribute,
    /// indicates that this parameter is an MVC model type that is used as expected model for the marked view.
    /// This attribute allows code completion and other MVC-specific features.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcModelTypeAttribute : Attribute { }

    /// <summary>
    /// ASP.NET MVC attribute. When applied to a parameter of the attribute,
    /// indicates that this parameter is an MVC partial view.
    /// This attribute allows code completion and other MVC-specific features.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Method)]
    public sealed class AspMvcPartialViewAttribute : PathReferenceAttribute { }

    /// <summary>
    /// ASP.NET MVC attribute. Allows disabling inspections for MVC views within a class or a method.
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Class)]
    public sealed class AspMvcSupressViewErrorAttribute : Attribute { }

    /// <summary>
    /// ASP.NET MVC attribute. When applied to a parameter of the attribute,
    /// indicates that this parameter is an MVC display template.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcDisplayTemplateAttribute : Attribute { }

    /// <summary>
    /// ASP.NET MVC attribute. When applied to a parameter of the attribute,
    /// indicates that this parameter is an MVC editor template.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcEditorTemplateAttribute : Attribute { }

    /// <summary>
    /// ASP.NET MVC attribute. When applied to a parameter of the attribute,
    /// indicates that this parameter is an MVC template.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcTemplateAttribute : Attribute { }

    /// <summary>
    /// ASP.NET MVC attribute. When applied to a parameter of the attribute,
    /// indicates that this parameter is an MVC view. This attribute allows code completion and other MVC-specific features.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Method)]
    public sealed class AspMvcViewAttribute : PathReferenceAttribute { }

    /// <summary>
    /// ASP.NET MVC attribute.
    /// When applied to a parameter of attribute, indicates that this parameter is an MVC action name.
    /// </summary>

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class AspMvcActionSelectorAttribute : Attribute { }

    /// <summary>
    /// This attribute has no summary. Inherited = true is already the default for AttributeUsage,
    /// so writing it out changes nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Method, Inherited = true)]
    public sealed class RazorSectionAttribute : Attribute { }
}
