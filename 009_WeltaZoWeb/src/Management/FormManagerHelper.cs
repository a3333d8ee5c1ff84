/*
 * Finds the forms that can be added to menus and decides whether a role may see a given form.
 * GetViewableForms scans every type in the running assembly for a ViewableFormAttribute and keeps
 * those that IsValid accepts. The results come back in type order, and callers sort them as
 * needed.
 */
namespace WeltaZo.Web.Management
{
    using WeltaZo.Web.Components;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Web;
    using System.Web.UI.WebControls;

    public class FormManagerHelper
    {
        public static List<ViewableForm> GetViewableForms()
        {
            List<ViewableForm> forms = new List<ViewableForm>();

            Type[] types = Assembly.GetExecutingAssembly().GetTypes();
            foreach (var type in types)
            {
                
                var form = Attribute.GetCustomAttribute(type, typeof(ViewableFormAttribute)) as ViewableFormAttribute;
                if (IsValid(form))
                {
                    forms.Add(form.Form);
                }
                
            }
            return forms;
        }

        public static bool IsViewableForm(string relativePath, string role, 
            List<Feature> features, List<ViewableForm> forms)
        {
            // The path must match a known form, ignoring case. After that, the first feature whose
            // Link contains the path is used, and that check is case-sensitive.
            var index = forms.FindIndex(x => x.RelativePath.Equals(relativePath, StringComparison.InvariantCultureIgnoreCase));
            if (index > -1)
            {
                var feature = features.FirstOrDefault(x => x.Link.Contains(relativePath));
                if (feature != null)
                {
                    // The role names must match exactly, case included. Any other role, a missing
                    // feature or an unknown path gives false.
                    if (role.Equals("Administrator"))
                    {
                        return feature.Administrator;
                    }
                    if (role.Equals("Power User"))
                    {
                        return feature.PowerUser;
                    }
                    if (role.Equals("Standard User"))
                    {
                        return feature.StandardUser;
                    }
                    if (role.Equals("CSR"))
                    {
                        return feature.CSR;
                    }
                }
            }
            return false;
        }

        static bool IsValid(ViewableFormAttribute vfa)
        {
            if (vfa == null)
                return false;

            if (vfa.Form.IsFeature)
                return SettingsHelper.ApplicationSettingEquals("EnableFeatureInMenus", bool.TrueString);

            var efa = vfa as ExtensionViewableFormAttribute;
            if (efa == null)
                return true;

            var evf = efa.Form as ExtensionViewableForm;
            if (evf == null)
                return false;

            // An extension form is listed only if its extension assembly file exists in the
            // domain's relative search path.
            return File.Exists(Path.Combine(AppDomain.CurrentDomain.RelativeSearchPath, evf.ExtensionAssembly));
        }
    }
}
