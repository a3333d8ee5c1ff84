/*
 * Lets a user pick a carrier and set dim weight factors on checked services of that carrier. The
 * carrier list is bound first, then the service grid for the selected carrier, which is rebound
 * whenever the carrier changes. The change button checks the primary factor and an optional
 * three-part factor, collects the checked services into an XML list with the selected carrier,
 * passes both to DimWeightFactorsHelper.SetDimWeights and rebinds the grid.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.ManagementConsole.DatabaseHelpers;
using WeltaZo.ManagementConsole.Components;


namespace WeltaZo.ManagementConsole.Views
{
    public partial class DALSALORDimWeight : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request keeps the posted carrier selection and grid
            // checkbox states; rebinding on postback would reset them before the click handler
            // reads them.
            if (!Page.IsPostBack)
            {
                this.BindCarriers();
                // Runs after BindCarriers because the grid query uses the carrier list's selected
                // value.
                this.BindCarrierServices();
            }
        }

        private void BindCarriers()
        {
            List<string> carriers = DimWeightFactorsHelper.GetCarrierAbbreviations();
            if (carriers != null)
            {
                this.carrierList.DataSource = carriers;
                this.carrierList.DataBind();
            }
        }

        private void BindCarrierServices()
        {
           List<CarrierServiceDimFactor> servicesAndWeights = DimWeightFactorsHelper.GetDimWeights(carrierList.SelectedValue);
            this.gridServices.DataSource = servicesAndWeights;
            gridServices.DataBind();
        }

        protected void btnChangeDimWeight_Click(object sender, EventArgs e)
        {
            if (!ValueIsDimFactor(txtPrimary.Value))
            {
                return;
            }

            int primaryDimFactor = int.Parse(txtPrimary.Value);
            String dimFactor = "";

            // A compound factor needs all three boxes filled; if any is empty, dimFactor stays
            // empty and none of the three is validated.
            if ((!String.IsNullOrEmpty(txtDimWeightLeft.Value)) &&
                (!String.IsNullOrEmpty(txtDimWeightMiddle.Value)) &&
                (!String.IsNullOrEmpty(txtDimWeightRight.Value)))
            {
                if (!ValueIsDimFactor(txtDimWeightLeft.Value) ||
                    !ValueIsDimFactor(txtDimWeightMiddle.Value) ||
                    !ValueIsDimFactor(txtDimWeightRight.Value))
                {
                    return;
                }

                // For example, 10, 20 and 30 give "10<20>30".
                dimFactor = txtDimWeightLeft.Value + "<" + txtDimWeightMiddle.Value + ">" + txtDimWeightRight.Value;
            }


            List<string> serviceAbbreviations = new List<string>();
            foreach (GridViewRow gr in gridServices.Rows)
            {
                //Check only for data rows
                if (gr.RowType == DataControlRowType.DataRow)
                {
                    //Check to see if the checkbox is checked
                    CheckBox checkbox = (gr.Cells[0].Controls[1] as CheckBox);
                    if ((checkbox != null) && checkbox.Checked)
                    {
                        // The text of cell 1 is taken as the service abbreviation.
                        serviceAbbreviations.Add(gr.Cells[1].Text);
                    }
                }
            }

            //Format them as an xml list
            string xmlList = "<root>";
            foreach (string serviceAbbr in serviceAbbreviations)
            {
                // Each item pairs the selected carrier with one service; with nothing checked the
                // list is just "<root></root>".
                xmlList += string.Format("<item ca=\"{0}\" cs=\"{1}\" />", carrierList.SelectedValue, serviceAbbr);
            }
            xmlList += "</root>";

            //Call the DB function
            DimWeightFactorsHelper.SetDimWeights(
                primaryDimFactor,
                dimFactor,
                xmlList
                );

            // Reloads the grid through GetDimWeights so it reflects the update.
            BindCarrierServices();
        }

         protected void carrierList_SelectedIndexChanged(object sender, EventArgs e)
         {
             this.BindCarrierServices();
        }

         protected Boolean ValueIsDimFactor(string value)
         {
             int dimFactor;
             // Accepts -1 or any positive integer: "-1" and "139" pass, while "0", "-2" and "abc"
             // fail.
             if (int.TryParse(value, out dimFactor))
             {
                 if ((dimFactor == -1) ||
                     (dimFactor > 0))
                 {
                     return true;
                 }
                 else
                 {
                     return false;
                 }
             }
             else
             {
                 return false;
             }
         }

      
    }
}
