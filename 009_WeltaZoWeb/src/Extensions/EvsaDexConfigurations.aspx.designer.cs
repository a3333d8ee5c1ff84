namespace WeltaZo.Web.Extensions {
    
    
    public partial class EvsaDexConfigurations {
        
        /// <summary>
        /// form1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        /// DsHeader1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::WeltaZo.Plugins.Extensions.dsHeaderLite DsHeader1;
        
        /// <summary>
        /// EnableEvsaDex control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.CheckBox EnableEvsaDex;
        
        /// <summary>
        /// EnterpriserRxSettingsControl1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::WeltaZo.Web.Extensions.EvsaDexSettingsControl EnterpriserRxSettingsControl1;
        
        /// <summary>
        /// EvsaDexMessageSettingsControl1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::WeltaZo.Web.Extensions.EvsaDexMessageSettingsControl EvsaDexMessageSettingsControl1;
        
        /// <summary>
        /// EvsaDexSignatureRequiredSettingsControl1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::WeltaZo.Web.Extensions.EvsaDexSignatureRequiredSettingsControl EvsaDexSignatureRequiredSettingsControl1;
        
        /// <summary>
        /// EvsaDexCarrierMappingsControl1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::WeltaZo.Web.Extensions.EvsaDexCarrierMappingsControl EvsaDexCarrierMappingsControl1;
        
        /// <summary>
        /// EvsaDexOrderNumberMappingsControl1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::WeltaZo.Web.Extensions.EvsaDexOrderNumberMappingsControl EvsaDexOrderNumberMappingsControl1;
        
        /// <summary>
        /// hidLastTab control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.WebControls.HiddenField hidLastTab;
    }
}
