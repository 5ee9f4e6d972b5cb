/*
 * Rebuilds the query string that a settings form would submit, swapping in a new yp value. The
 * first form's action becomes the base. getFormParameters walks that form's subtree depth-first,
 * collecting name/value pairs in document order. getSettingsUriWithNewYellowPageUrl then appends
 * each pair as name=value& after replacing the yp value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using CreteLib;

namespace pecastarter.model.peercast {
	class HtmlManager {
		/// <summary>
		/// Returns null when yp already equals url. Otherwise, action /admin with yp=a and
		/// port=7144 and url b gives /admin?yp=b&amp;port=7144&amp;, keeping the trailing '&amp;'.
		/// Only spaces in form values become '+', nothing else is escaped, and url is appended as
		/// given.
		/// </summary>
		public string getSettingsUriWithNewYellowPageUrl(string source, string url) {
			var document = new HtmlDocument();
			document.LoadHtml(source);

			var uri = new StringBuilder(getAttribute(document.GetNodesByTagName("form")[0], "action")).Append('?');
			foreach(var parameter in getFormParameters(document.GetNodesByTagName("form")[0])) {
				if("yp".Equals(parameter[0], StringComparison.CurrentCultureIgnoreCase)) {
					if(parameter[1] == url) {
						// ファイルをそのときの状態に戻す
						return null;
					} else {
						parameter[1] = url;
					}
				}

				uri.Append(parameter[0]).Append('=').Append(parameter[1]).Append('&');
			}

			return uri.ToString();
		}

		private List<string[]> getFormParameters(HtmlNode form) {
			var parameters = new List<string[]>();
			
			// Controls nested in other elements are found by recursing into every non-control
			// child, so the pairs keep document order.
			foreach(HtmlNode node in form.ChildNodes) {
				if("input".Equals(node.TagName, StringComparison.CurrentCultureIgnoreCase) || "select".Equals(node.TagName, StringComparison.CurrentCultureIgnoreCase)) {
					var parameter = getFormParameter(node);
					if(parameter.Length != 0) {
						parameters.Add(parameter);
					}
				} else {
					addAll(parameters, getFormParameters(node));
				}
			}

			return parameters;
		}

		private string[] getFormParameter(HtmlNode node) {
			if("input".Equals(node.TagName, StringComparison.CurrentCultureIgnoreCase)) {
				if(getAttribute(node, "type") == null) {
					return getParameter(node);
				} else if("radio".Equals(getAttribute(node, "type"), StringComparison.CurrentCultureIgnoreCase) || "checkbox".Equals(getAttribute(node, "type"), StringComparison.CurrentCultureIgnoreCase)) {
					// Unchecked radio buttons and checkboxes yield an empty array, which
					// getFormParameters drops, matching what a browser submits.
					if(getAttribute(node, "checked") == null) {
						return new string[0];
					} else {
						return getParameter(node);
					}
				} else {
					return getParameter(node);
				}
			} else if("select".Equals(node.TagName, StringComparison.CurrentCultureIgnoreCase)) {
				foreach(HtmlNode child in node.ChildNodes) {
					// The first option carrying a selected attribute wins, and its value attribute
					// may be null.
					if(getAttribute(child, "selected") != null) {
						return new[] { getAttribute(node, "name"), getAttribute(child, "value") };
					}
				}

				// ここには来ないはず
				return new[] { getAttribute(node, "name"), "" };
			} else {
				return new string[0];
			}
		}

		private string[] getParameter(HtmlNode node) {
			var value = getAttribute(node, "value");
			if(value == null) {
				value = "";
			} else {
				value = value.Replace(' ', '+');
			}

			return new[] { getAttribute(node, "name"), value };
		}

		private void addAll<T>(List<T> list, List<T> list2) {
			foreach(var t in list2) {
				list.Add(t);
			}
		}

		private string getAttribute(HtmlNode node, string name) {
			foreach(var attribute in node.Attributes) {
				if(attribute.Key.Equals(name, StringComparison.CurrentCultureIgnoreCase)) {
					return attribute.Value;
				}
			}

			return null;
		}
	}
}
