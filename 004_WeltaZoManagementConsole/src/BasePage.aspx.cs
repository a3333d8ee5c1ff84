using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using WeltaZo.ManagementConsole.Components;
using System.Web.Security;
using System.Linq.Dynamic;


namespace WeltaZo.ManagementConsole
{
	public class BasePage : Page
	{
		public BasePage(string tabName) : this(tabName, null) { }

		public BasePage(string tabName, string title)
		{
			this.TabName = tabName;
			// A null title becomes "<tabName> - WeltaZo Management Console".
			this.Title = title ?? tabName + " - WeltaZo Management Console";
		}

		/// <summary>
		/// A new session whose request still carries a session cookie means the earlier session
		/// expired, so the user is signed out and sent to login with to=1. Response.Redirect ends
		/// the request here.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			if(Context.Session != null)
			{
				if(Session.IsNewSession)
				{
					string szCookieHeader = Request.Headers["Cookie"];
					if ((null != szCookieHeader) && (szCookieHeader.IndexOf("ASP.NET_SessionId") >= 0))
					{
						if (Request.IsAuthenticated)
						{
							FormsAuthentication.SignOut();
						}
						Response.Redirect("~/Login.aspx?to=1");
					}
				}
				// An ongoing session arriving without the session cookie is handled the same way
				// as an expired one.
				if (!Session.IsNewSession)
				{
					string szCookieHeader = Request.Headers["Cookie"];
					if ((null == szCookieHeader) || (szCookieHeader.IndexOf("ASP.NET_SessionId") < 0))
					{
						if (Request.IsAuthenticated)
						{
							FormsAuthentication.SignOut();
						}
						Response.Redirect("~/Login.aspx?to=1");
					}
				} 
			}
		}

		/// <summary>
		/// Store the current tab and the last error in application state
		/// </summary>
		/// <param name="e"></param>
		protected override void OnError(EventArgs e)
		{
			AppHelper.SetApplicationState("lastTab", TabName);
			AppHelper.SetApplicationState("lastError", Server.GetLastError());

			base.OnError(e);
		}

		/// <summary>
		/// The lock keeps concurrent requests from interleaving their writes. A null or empty key
		/// is ignored.
		/// </summary>
		protected void SetApplicationState(string key, object value)
		{
			if (string.IsNullOrEmpty(key))
			{
				return;
			}

			HttpContext.Current.Application.Lock();

			if (HttpContext.Current.Application.Get(key) == null)
			{
				HttpContext.Current.Application.Add(key, string.Empty);
			}

			HttpContext.Current.Application.Set(key, value);
			HttpContext.Current.Application.UnLock();
		}

		/// <summary>
		/// Find all GridViews on a particular web page control
		/// </summary>
		/// <param name="items"></param>
		/// <param name="ctl"></param>
		private void FindGridWithDelete(List<GridView> items, ControlCollection ctl)
		{
			if (ctl == null)
			{
				return;
			}

			foreach(Control c in ctl)
			{
				if (c is GridView)
				{
					GridView grid = c as GridView;
					if (grid.Rows.Count > 0)
					{
						foreach(GridViewRow row in grid.Rows)
						{
							if(FindDeleteImageControl(row) != null)
							{
								items.Add(grid);
								break;
							}
						}
					}

					FindGridWithDelete(items, c.Controls);
				}
			}
		}

		/// <summary>
		/// The name of the tab we're on
		/// </summary>
		public virtual string TabName { get; protected set; }

		/// <summary>
		/// The sort direction for all grid views
		/// </summary>
		protected virtual SortDirection GridViewSortDirection
		{
			get
			{
				if (ViewState["sortDirection"] == null)
				{
					ViewState["sortDirection"] = SortDirection.Ascending;
				}
				return (SortDirection)ViewState["sortDirection"];
			}

			set
			{
				ViewState["sortDirection"] = value;
			}
		}

		/// <summary>
		/// The sort expression to sort on
		/// </summary>
		protected virtual string GridViewSortExpression
		{
			get
			{
				if (ViewState["sortExpression"] == null)
				{
					ViewState["sortExpression"] = string.Empty;
				}

				return ViewState["sortExpression"].ToString();
			}

			set
			{
				ViewState["sortExpression"] = value;
			}
		}

		/// <summary>
		/// Get the index of the column in state
		/// </summary>
		/// <param name="fields"></param>
		/// <returns></returns>
		protected virtual int GetSortColumnIndex(DataControlFieldCollection fields)
		{
			return GetSortColumnIndex(fields, GridViewSortExpression);
		}

		/// <summary>
		/// Get the column index within those fields based on an arbitrary sort expression
		/// </summary>
		/// <param name="fields"></param>
		/// <param name="sortExpression"></param>
		/// <returns></returns>
		protected virtual int GetSortColumnIndex(DataControlFieldCollection fields, string sortExpression)
		{
			if (fields == null || string.IsNullOrEmpty(sortExpression))
			{
				return -1;
			}

			for (int i = 0; i < fields.Count; i++)
			{
				if (string.Compare(fields[i].SortExpression, sortExpression, true) == 0)
				{
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Add the proper sort image to the base row
		/// </summary>
		/// <param name="columnIndex"></param>
		/// <param name="headerRow"></param>
		protected virtual void AddSortImage(int columnIndex, GridViewRow headerRow)
		{
			if (columnIndex < 0)
			{
				return;
			}

			if (headerRow == null || headerRow.Cells.Count <= columnIndex)
			{
				return;
			}

			Image imgSortDirection = new Image();
			if (GridViewSortDirection == SortDirection.Ascending)
			{
				imgSortDirection.ImageUrl = "~/Content/Images/arrowTop.gif";
				imgSortDirection.AlternateText = "Ascending Order";
			}
			else
			{
				imgSortDirection.ImageUrl = "~/Content/Images/arrowBottom.gif";
				imgSortDirection.AlternateText = "Descending Order";
			}
			headerRow.Cells[columnIndex].Controls.Add(imgSortDirection);
		}

		/// <summary>
		/// Set the sort event arguments on the grid view
		/// </summary>
		/// <param name="e"></param>
		protected virtual void SetSortEventArgs(GridViewSortEventArgs e)
		{
			if (GridViewSortDirection == SortDirection.Ascending)
			{
				GridViewSortDirection = SortDirection.Descending;
			}
			else
			{
				GridViewSortDirection = SortDirection.Ascending;
			}

			GridViewSortExpression = e.SortExpression;
		}

		/// <summary>
		/// Sort the data for a grid view and bind it
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="grid"></param>
		/// <param name="data"></param>
		/// <param name="e"></param>
		protected virtual void SortAndBind<T>(GridView grid, IEnumerable<T> data, GridViewSortEventArgs e)
		{
			// This must run first: it flips the stored direction, and the sort string below reads
			// it. Starting from the default Ascending, the first sort click therefore sorts DESC.
			SetSortEventArgs(e);

			var queryable = data.AsQueryable();

			string dir = (GridViewSortDirection == SortDirection.Ascending ? "ASC" : "DESC");
			// Gives a Dynamic LINQ clause such as "Name DESC", so the sort expression must name a
			// member of T.
			string sortParam = String.Format("{0} {1}", e.SortExpression, dir);

			grid.DataSource = queryable.OrderBy(sortParam);
			grid.DataBind();
		}

		protected void BaseGridView_RowCreated(object sender, GridViewRowEventArgs e)
		{
			var gridView = sender as GridView;
			if (gridView == null)
			{
				return;
			}

			if (e.Row.RowType == DataControlRowType.Header)
			{
				int index = GetSortColumnIndex(gridView.Columns);
				if (index >= 0)
				{
					AddSortImage(index, e.Row);
				}
			}
			else if (e.Row.RowType == DataControlRowType.DataRow)
			{
				// Only the rightmost cell in which the delete button is found gets the "deleteRow"
				// class. Cells with no child controls are skipped by FindControl.
				for (int i = e.Row.Cells.Count - 1; i >= 0; i--)
				{
					if (FindDeleteImageControl(e.Row.Cells[i]) != null)
					{
						e.Row.Cells[i].CssClass = "deleteRow";
						break;
					}
				}
			}
		}

		protected void SetDeleteConfirmMessage(WebControl source, string itemToDelete)
		{
			WebControl control = FindDeleteImageControl(source);
			if (control == null)
			{
				return;
			}
			control.ToolTip = string.Format("Delete {0}", itemToDelete);
		}

		protected WebControl FindDeleteImageControl(WebControl source)
		{
			return FindControl<ImageButton>(source, "ImageButtonDelete") as WebControl;
		}

		protected WebControl FindDeleteCommandControl(WebControl source)
		{
			return FindControl<Button>(source, "deleteCommand") as WebControl;
		}

		/// <summary>
		/// Returns null when the source has no child controls, when the name is empty, or when the
		/// found control is not a T.
		/// </summary>
		protected T FindControl<T>(WebControl source, string nameOfControlToFind) where T : WebControl
		{
			if(source == null || nameOfControlToFind == null)
			{
				return null;
			}

			if(source.Controls.Count == 0 || nameOfControlToFind.Length == 0)
			{
				return null;
			}

			return source.FindControl(nameOfControlToFind) as T;
		}

		public string LoggedInUser
		{
			get
			{
				// Falls back to "NA" when the session has no user name or it is not a string.
				return Session["UserName"] as string ?? "NA";
			}
		}
	}
}
