/*
 * Fills a SlotModel from an XML text asset. The arranged-color payouts come from the root element,
 * and the mark, reel, line and replace elements go into the model's tables. The attribute helpers
 * at the end give 0, an empty list or none when an attribute is missing.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class SlotConfig
{
		SlotModel model;

		public SlotConfig (SlotModel model)
		{
				this.model = model;
		}

		// Resources/Configs/<name>.xml
		public void ReadConfig (string name)
		{
				XmlDocument doc = new XmlDocument ();
				// Resources.Load gives null for an asset that is not found, so an unknown name
				// fails here.
				doc.LoadXml (Resources.Load<TextAsset> ("Configs/" + name).text);
				model.arrangedcolor = Ints (doc.DocumentElement.GetAttribute ("arrangedcolor"), ',');

				foreach (XmlElement e in doc.GetElementsByTagName ("mark")) {
						MarkInfo mark = new MarkInfo ();
						mark.id = Int (e, "id");
						mark.spriteName = e.GetAttribute ("sprite");
						mark.markType = Parse<EExtraMarkType> (e, "type");
						mark.markGroup = Parse<EExtraMarkGroup> (e, "group");
						mark.multiple = Int (e, "multiple");
						mark.multiple2 = Int (e, "multiple2");
						mark.rationInfo = new RationInfo ();
						mark.rationInfo.rations.AddRange (Ints (e.GetAttribute ("rations"), ','));
						// Dictionary.Add throws on a repeated mark id, as do the reel, line and
						// replace additions below on repeated keys.
						model.marks_info.Add (mark.id, mark);
				}

				foreach (XmlElement e in doc.GetElementsByTagName ("baraban")) {
						BarabanInfo baraban = new BarabanInfo ();
						baraban.id = Int (e, "id");
						baraban.marks_on_screen = Int (e, "marks_on_screen");
						foreach (string entry in e.GetAttribute ("strip").Split (' ')) {
								// Appending ":0" makes the sub-mark optional: "4" becomes 4:0, and
								// "4:2" becomes 4:2:0, of which only the first two numbers are
								// read. An empty entry, as from a missing strip or a double space,
								// becomes ":0", and int.Parse rejects its empty first part.
								int[] ids = Ints (entry + ":0", ':');
								baraban.strip.Add (new KeyValuePair<byte, byte> ((byte)ids [0], (byte)ids [1]));
						}
						model.barabans_info.Add (baraban.id, baraban);
				}

				foreach (XmlElement e in doc.GetElementsByTagName ("line")) {
						model.lines_info.Add (Int (e, "id"), new LineInfo { rows = Ints (e.GetAttribute ("rows"), ',') });
				}

				foreach (XmlElement e in doc.GetElementsByTagName ("replace")) {
						ReplaceInfo replace = new ReplaceInfo ();
						foreach (string entry in e.GetAttribute ("marks").Split (' ')) {
								replace.replaces.Add (Ints (entry, ':'));
						}
						// Any level other than high or medium, or no level at all, files the
						// replace as low.
						switch (e.GetAttribute ("level")) {
						case "high":
								model.replace_info_high.Add (Parse<EExtraMarkType> (e, "type"), replace);
								break;
						case "medium":
								model.replace_info_medium.Add (Parse<EExtraMarkType> (e, "type"), replace);
								break;
						default:
								model.replace_info_low.Add (Parse<EExtraMarkType> (e, "type"), replace);
								break;
						}
				}
		}

		static int Int (XmlElement e, string name)
		{
				return e.HasAttribute (name) ? int.Parse (e.GetAttribute (name)) : 0;
		}

		static int[] Ints (string list, char separator)
		{
				// An empty string gives an empty array instead of reaching int.Parse.
				return list == "" ? new int[0] : Array.ConvertAll (list.Split (separator), int.Parse);
		}

		static T Parse<T> (XmlElement e, string name)
		{
				// Enum.Parse is case-sensitive and throws on a name that is not in the enum.
				return (T)Enum.Parse (typeof(T), e.HasAttribute (name) ? e.GetAttribute (name) : "none");
		}
}
