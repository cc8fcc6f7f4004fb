/*
 * Converts an EarthGrid to and from XML using a forward-only XmlWriter and XmlReader. Serialize
 * writes one EarthGrid element holding SegmentGroups (each with its Segments), SoilLayers,
 * FaultLocations and InputImpedances, mostly as attributes on empty child elements, and
 * DeserializeEarthGrid with its helpers reads that same layout back. Deserialize also accepts an
 * AVCDocument root, a different layout where a value may be given as an attribute, a child element
 * or both, and where repeated items are named either plainly or with a running number. The reader
 * helpers are called with the reader on an element's start tag; those that read children step with
 * Read up to that element's end tag and leave the reader there, so the caller's next Read moves
 * past it. Each grid's Deserializing flag is raised while it is being filled and cleared before it
 * is returned.
 */
using System;
using System.Drawing;
using System.Xml;
using Dravirix.Math;

namespace Dravirix.Engineering.Earthing
{
	/// <summary>
	/// Keeps no fields: all state lives in the reader or writer passed in and in the objects being
	/// built, so the methods share nothing between calls.
	/// </summary>
	public static class EarthGridXmlSerializer
	{
		/// <summary>
		/// Writes the grid as one EarthGrid element at the writer's current position and does not
		/// start or end the XML document, so the caller owns that. Numbers, bools and the Guid are
		/// written with parameterless ToString and read back with double.Parse, bool.Parse and new
		/// Guid, so a file reads back as written only when both sides use a culture with the same
		/// number format.
		/// </summary>
		public static void Serialize(XmlWriter writer, EarthGrid grid)
		{
			writer.WriteStartElement("EarthGrid");

			writer.WriteAttributeString("id", grid.ID.ToString());
			writer.WriteAttributeString("name", grid.Name);
			// The three flags travel as attributes; the SegmentGroup and Segment writers check
			// CalculationResultsValid on the grid each item belongs to before writing leakage
			// current and segment voltage.
			writer.WriteAttributeString("useDefaultFault", grid.UseDefaultFault.ToString());
			writer.WriteAttributeString("segmentationValid", grid.SegmentationValid.ToString());
			writer.WriteAttributeString("calculationResultsValid", grid.CalculationResultsValid.ToString());
			writer.WriteAttributeString("systemFrequency", grid.SystemFrequency.ToString());

			// Each collection gets a wrapper element even when it is empty; XmlWriter then closes
			// it as an empty element, and the reader skips a wrapper's body when IsEmptyElement is
			// true.
			writer.WriteStartElement("SegmentGroups");	
			foreach (SegmentGroup item in grid.SegmentGroups)
			{
				// Overload resolution picks the private SegmentGroup writer from the static type
				// of item; the loops below pick their writers the same way.
				Serialize(writer, item);
			}
			writer.WriteEndElement();


			writer.WriteStartElement("SoilLayers");
			foreach (SoilLayer item in grid.SoilLayers)
			{
				Serialize(writer, item);
			}
			writer.WriteEndElement();


			writer.WriteStartElement("FaultLocations");
			foreach (FaultLocation item in grid.Faults)
			{
				Serialize(writer, item);
			}
			writer.WriteEndElement();

			writer.WriteStartElement("InputImpedances");
			foreach (InputImpedance item in grid.Impedances)
			{
				Serialize(writer, item);
			}
			writer.WriteEndElement();

			writer.WriteEndElement();
		}

		/// <summary>
		/// Chooses the layout by the name of the node the reader is on, so the caller must first
		/// move the reader onto the root element's start tag, for example with MoveToContent; on
		/// the XML declaration or on whitespace the name does not match and this throws. The AVC
		/// branch can return null when no SegmentationList is reached.
		/// </summary>
		public static EarthGrid Deserialize(XmlReader reader)
		{
			if(reader.Name == "EarthGrid")
			{
				return DeserializeEarthGrid(reader);
			}
			else if(reader.Name == "AVCDocument")
			{
				return DeserializeAVCDocument(reader);
			}
			else
				throw new Exception("Unable to deserialise EarthGrid due to an unrecognised xml schema");
		}

		#region AVC Document Deserialisation


		/// <summary>
		/// Walks the children of AVCDocument looking for a SegmentationList, either directly under
		/// the root or inside the Batch of a BatchList whose BatchNumber equals the list's
		/// CurrentBatch attribute. Each SegmentationList reached builds a fresh grid, so when more
		/// than one is found the last one wins. Returns null when the root is empty or holds no
		/// SegmentationList that is read.
		/// </summary>
		private static EarthGrid DeserializeAVCDocument(XmlReader myReader)
		{
			EarthGrid grid = null;

			// The finally clears Deserializing on the grid assigned so far even when a later part
			// of the document throws; Loaded below runs only when the walk finishes without an
			// exception.
			try
			{
				if (!myReader.IsEmptyElement)
				{
					myReader.Read(); //move to the child node

					// The loop test recurs throughout the file: it stops only on the end tag with
					// the given name, so start tags, text, whitespace and other end tags are all
					// visited in turn, and the Read at the bottom advances one node per pass.
					while (myReader.NodeType != XmlNodeType.EndElement ||
						   myReader.Name != "AVCDocument")
					{
						// Only one batch inside BatchList is read; the others are stepped through
						// node by node without being looked at, so a SegmentationList inside a
						// batch that is not current is ignored.
						if (myReader.Name == "BatchList")
						{
							#region BatchList

							string currentBatch = string.Empty;
							if (myReader.HasAttributes)
							{
								// After scanning attributes the reader is moved back with
								// MoveToElement, because IsEmptyElement and the following Read
								// only refer to the element itself while the reader sits on it and
								// not on one of its attributes.
								while (myReader.MoveToNextAttribute())
								{
									if (myReader.Name == "CurrentBatch")
									{
										currentBatch = myReader.Value;
									}
								}

								myReader.MoveToElement();
							}


							if (!myReader.IsEmptyElement)
							{
								myReader.Read(); //move to the child node

								while (myReader.NodeType != XmlNodeType.EndElement ||
									   myReader.Name != "BatchList")
								{
									// This name check also matches the </Batch> end tag; an end
									// tag has no attributes, so isCurrentBatch stays false and
									// nothing is read from it.
									if (myReader.Name == "Batch")
									{
										bool isCurrentBatch = false;
										if (myReader.HasAttributes)
										{
											while (myReader.MoveToNextAttribute())
											{
												if (myReader.Name == "BatchNumber")
												{
													// Plain string comparison, so a BatchNumber of "01"
													// does not match a CurrentBatch of "1".
													if (myReader.Value == currentBatch)
													{
														isCurrentBatch = true;
													}
												}
											}
											myReader.MoveToElement();
										}

										if (isCurrentBatch)
										{
											if (!myReader.IsEmptyElement)
											{
												myReader.Read(); //move to the child node

												// Reads only up to the current batch's </Batch>; the
												// Read at the bottom of the BatchList loop then
												// steps past it.
												while (myReader.NodeType != XmlNodeType.EndElement ||
													   myReader.Name != "Batch")
												{
													if (myReader.Name == "SegmentationList")
													{
														grid = DeserializeAVCDocumentSegmentationList(myReader);
													}

													myReader.Read();
												}
											}

										}
									}
									myReader.Read();
								}
							}

							#endregion
						}
						else if (myReader.Name == "SegmentationList")
						{
							if (myReader.NodeType != XmlNodeType.EndElement)
							{
								grid = DeserializeAVCDocumentSegmentationList(myReader);
							}
						}
						myReader.Read();
					}
				}

			}
			finally
			{
				if (grid != null)
				{
					grid.Deserializing = false;
				}
				
			}


			if (grid != null)
			{
				grid.Loaded();
			}

			return grid;
		}

		/// <summary>
		/// Builds a grid from one SegmentationList: groups from GroupList, soil layers from
		/// SoilModel, input impedances from InputModel, faults from FaultModel and the frequency
		/// from SystemFrequency, with any other children stepped over. UseDefaultFault starts false
		/// and nothing in this method sets it again, even when FaultModel adds no faults.
		/// </summary>
		private static EarthGrid DeserializeAVCDocumentSegmentationList(XmlReader myReader)
		{
			EarthGrid grid = new EarthGrid();
			grid.Deserializing = true;
			grid.UseDefaultFault = false;

			if (!myReader.IsEmptyElement)
			{
				myReader.Read(); //move to the child node

				while (myReader.NodeType != XmlNodeType.EndElement ||
					   myReader.Name != "SegmentationList")
				{
					if (myReader.Name == "GroupList")
					{
						// Every child-element branch in these AVC readers checks the node type
						// because the loops also visit end tags, whose Name equals the start
						// tag's; without the check an end tag would start a new, empty item.
						if (myReader.NodeType != XmlNodeType.EndElement)
						{
							if (!myReader.IsEmptyElement)
							{
								myReader.Read();//move to the child node

								// Numbered groups must come in order: currentGroup starts at 1 and
								// only advances when GroupN with N equal to it is read. With
								// children Group1, Group3, Group2, the Group3 element is not
								// matched and only its descendants are stepped through; Group2
								// then matches and currentGroup becomes 3, after Group3 has
								// already been passed.
								int currentGroup = 1;
								while (myReader.NodeType != XmlNodeType.EndElement ||
									   myReader.Name != "GroupList")
								{
									if (myReader.Name == "Group")
									{
										if (myReader.NodeType != XmlNodeType.EndElement)
										{
											// With -1 the numbered end name the group reader also
											// accepts becomes Group-1, so in effect it stops on
											// </Group>.
											SegmentGroup oSegGroup = DeserializeAVCDocumentSegmentGroup(-1, myReader);

											grid.SegmentGroups.Add(oSegGroup);
										}
									}
									else if (myReader.Name == "Group" + currentGroup.ToString())
									{
										if (myReader.NodeType != XmlNodeType.EndElement)
										{
											// The index tells the group reader which end tag
											// closes it; for currentGroup 2 that is </Group2>.
											SegmentGroup oSegGroup = DeserializeAVCDocumentSegmentGroup(currentGroup, myReader);

											grid.SegmentGroups.Add(oSegGroup);

											currentGroup++;
										}
									}

									myReader.Read();
								}
							}
						}
					}
					else if (myReader.Name == "SystemFrequency")
					{
						if (myReader.NodeType != XmlNodeType.EndElement)
						{

							// The frequency may come from a Frequency attribute, a Frequency child
							// element, or both; the child is read later, so its value wins.
							// double.Parse throws on text that is not a number in the current
							// culture.
							if (myReader.HasAttributes)
							{
								while (myReader.MoveToNextAttribute())
								{
									if (myReader.Name == "Frequency")
									{
										grid.SystemFrequency = double.Parse(myReader.Value);
									}
								}
								myReader.MoveToElement();
							}

							if (!myReader.IsEmptyElement)
							{
								myReader.Read(); //Move to child node

								while (myReader.NodeType != XmlNodeType.EndElement ||
										myReader.Name != "SystemFrequency")
								{
									if (myReader.Name == "Frequency")
									{
										if (myReader.NodeType != XmlNodeType.EndElement)
										{
											// ReadElementContentAsDouble leaves the reader on the
											// node after the end tag, so the loop goes on from there
											// without the Read that follows.
											grid.SystemFrequency = myReader.ReadElementContentAsDouble();
											continue;
										}
									}

									myReader.Read();

								}
							}

						}
					}
					else if (myReader.Name == "SoilModel")
					{
						if (myReader.NodeType != XmlNodeType.EndElement)
						{
							if (!myReader.IsEmptyElement)
							{
								myReader.Read(); //move to the child node

								// Soil layers follow the same plain-or-numbered naming as groups,
								// so numbered ones must appear as SoilLayer1, SoilLayer2 and so
								// on; layers are added in the order they are met.
								int currentLayer = 1;
								while (myReader.NodeType != XmlNodeType.EndElement ||
									myReader.Name != "SoilModel")
								{
									if (myReader.Name == "SoilLayer")
									{
										if (myReader.NodeType != XmlNodeType.EndElement)
										{
											SoilLayer oSoilLayer = DeserializeAVCDocumentSoilLayer(-1, myReader);

											grid.SoilLayers.Add(oSoilLayer);
										}
									}
									else if(myReader.Name == "SoilLayer" + currentLayer.ToString())
									{
										if (myReader.NodeType != XmlNodeType.EndElement)
										{
											SoilLayer oSoilLayer = DeserializeAVCDocumentSoilLayer(currentLayer, myReader);

											grid.SoilLayers.Add(oSoilLayer);

											currentLayer++;
										}
									}
									myReader.Read();
								}

							}
						}
					}
					else if (myReader.Name == "InputModel")
					{
						if (myReader.NodeType != XmlNodeType.EndElement)
						{
							if (!myReader.IsEmptyElement)
							{
								myReader.Read(); //move to the child node

								// Input impedances use the same scheme: plain InputImpedance
								// elements at any point, numbered ones only in unbroken order from
								// InputImpedance1.
								int currentImpedance = 1;
								while (myReader.NodeType != XmlNodeType.EndElement ||
									myReader.Name != "InputModel")
								{
									if (myReader.Name == "InputImpedance")
									{
										if (myReader.NodeType != XmlNodeType.EndElement)
										{
											InputImpedance oInputImp = DeserializeAVCDocumentInputImpedance(-1, myReader);

											grid.Impedances.Add(oInputImp);

										}
									}
									else if (myReader.Name == "InputImpedance" + currentImpedance.ToString())
									{
										if (myReader.NodeType != XmlNodeType.EndElement)
										{
											InputImpedance oInputImp = DeserializeAVCDocumentInputImpedance(currentImpedance, myReader);

											grid.Impedances.Add(oInputImp);

											currentImpedance++;
										}
									}
									myReader.Read();
								}

							}
						}
					}
					else if (myReader.Name == "FaultModel")
					{
						if (myReader.NodeType != XmlNodeType.EndElement)
						{
							// simple comes from Specifying, as an attribute or as a child element;
							// 0 means fault locations are read and any other integer means they
							// are skipped. It is checked as each FaultLocation is met, so a
							// Specifying child placed after some fault locations only affects the
							// ones after it. int.Parse throws on text such as "true".
							bool simple = false;

							if (myReader.HasAttributes)
							{
								while (myReader.MoveToNextAttribute())
								{
									if (myReader.Name == "Specifying")
									{
										if (int.Parse(myReader.Value) == 0)
										{
											simple = false;
										}
										else
										{
											simple = true;
										}
									}
								}
								myReader.MoveToElement();
							}

							if (!myReader.IsEmptyElement)
							{
								myReader.Read(); //move to the child node

								int currentFault = 1;
								while (myReader.NodeType != XmlNodeType.EndElement ||
									myReader.Name != "FaultModel")
								{
									
									if (myReader.Name == "Specifying")
									{
										if (myReader.NodeType != XmlNodeType.EndElement)
										{
											if (myReader.ReadElementContentAsInt() == 0)
											{
												simple = false;
											}
											else
											{
												simple = true;
											}
											continue;
										}
									}
									else if (myReader.Name == "FaultLocation")
									{
										if (myReader.NodeType != XmlNodeType.EndElement)
										{
											// When simple is true the FaultLocation is not parsed:
											// the loop steps through its children instead, nothing
											// is added to Faults and currentFault stays where it
											// was.
											if (!simple)
											{
												FaultLocation oFaultLocation = DeserializeAVCDocumentFaultLocation(-1, myReader);

												grid.Faults.Add(oFaultLocation);
											}
										}
									}
									else if(myReader.Name == "FaultLocation" + currentFault.ToString())
									{
										if (myReader.NodeType != XmlNodeType.EndElement)
										{
											if (!simple)
											{
												FaultLocation oFaultLocation = DeserializeAVCDocumentFaultLocation(currentFault, myReader);

												grid.Faults.Add(oFaultLocation);

												currentFault++;
											}
										}
									}
									myReader.Read();
								}

							}
						}
					}

					myReader.Read();
				}
			}

			// Cleared here as well as in the caller's finally, so a grid returned from this method
			// does not carry the flag set.
			grid.Deserializing = false;
			return grid;
		}

		/// <summary>
		/// Reads one InputImpedance or InputImpedanceN element, taking values first from attributes
		/// and then from child elements, which overwrite them one part at a time. inputIndex only
		/// names the numbered end tag to stop on; -1 is passed for the plain name.
		/// </summary>
		private static InputImpedance DeserializeAVCDocumentInputImpedance(int inputIndex, XmlReader myReader)
		{
			InputImpedance oInputImpedance = new InputImpedance();

			if (myReader.HasAttributes)
			{
				double real = 0;
				double imag = 0;

				while (myReader.MoveToNextAttribute())
				{
					if (myReader.Name == "ImpedanceReal")
					{
						real = double.Parse(myReader.Value);
					}
					else if (myReader.Name == "ImpedanceImag")
					{
						imag = double.Parse(myReader.Value);
					}
				}
				// When the element has any attributes at all, Impedance is set even if neither
				// ImpedanceReal nor ImpedanceImag is among them, with each missing part taken as
				// 0.
				oInputImpedance.Impedance = new Math.Complex(real, imag);

				myReader.MoveToElement();
			}

			if (!myReader.IsEmptyElement)
			{
				myReader.Read(); //move to the child node

				// Stops on either </InputImpedance> or </InputImpedanceN>; the two clauses are
				// joined with && so the loop goes on only while the current node is neither of
				// those end tags.
				while ((myReader.NodeType != XmlNodeType.EndElement ||
					   myReader.Name != "InputImpedance") && 
					   (myReader.NodeType != XmlNodeType.EndElement ||
					   myReader.Name != "InputImpedance" + inputIndex.ToString()))
				{
					if (myReader.Name == "ImpedanceReal")
					{
						if (myReader.NodeType != XmlNodeType.EndElement)
						{
							// Rebuilds the complex value keeping the current imaginary part, so
							// ImpedanceReal and ImpedanceImag children can come in either order
							// and each replaces only its own part.
							oInputImpedance.Impedance = new Math.Complex(myReader.ReadElementContentAsDouble(), oInputImpedance.Impedance.Imaginary);
							continue;
						}
					}
					else if (myReader.Name == "ImpedanceImag")
					{
						if (myReader.NodeType != XmlNodeType.EndElement)
						{
							oInputImpedance.Impedance = new Math.Complex(oInputImpedance.Impedance.Real, myReader.ReadElementContentAsDouble());
							continue;
						}
					}
					else if (myReader.Name == "Coords")
					{
						if (myReader.NodeType != XmlNodeType.EndElement)
						{
							// A Coords element sets the location from its X, Y and Z attributes,
							// each missing one as 0, and then its X, Y and Z children replace
							// single coordinates; with no attributes the children change the
							// location the object already had.
							if (myReader.HasAttributes)
							{
								double x = 0;
								double y = 0;
								double z = 0;

								while (myReader.MoveToNextAttribute())
								{
									if (myReader.Name == "X")
									{
										x = double.Parse(myReader.Value);
									}
									else if (myReader.Name == "Y")
									{
										y = double.Parse(myReader.Value);
									}
									else if (myReader.Name == "Z")
									{
										z = double.Parse(myReader.Value);
									}
								}

								oInputImpedance.Location = new Point3(x, y, z);

								myReader.MoveToElement();
							}

							if (!myReader.IsEmptyElement)
							{
								myReader.Read();//move to the child node;

								while (myReader.NodeType != XmlNodeType.EndElement ||
									   myReader.Name != "Coords")
								{
									if (myReader.Name == "X")
									{
										if (myReader.NodeType != XmlNodeType.EndElement)
										{
											oInputImpedance.Location = new Point3(myReader.ReadElementContentAsDouble(),
																				  oInputImpedance.Location.Y,
																				  oInputImpedance.Location.Z);
											continue;
										}

									}
									else if (myReader.Name == "Y")
									{
										if (myReader.NodeType != XmlNodeType.EndElement)
										{
											oInputImpedance.Location = new Point3(oInputImpedance.Location.X,
																				  myReader.ReadElementContentAsDouble(),
																				  oInputImpedance.Location.Z);
											continue;
										}
									}
									else if (myReader.Name == "Z")
									{
										if (myReader.NodeType != XmlNodeType.EndElement)
										{
											oInputImpedance.Location = new Point3(oInputImpedance.Location.X,
																				  oInputImpedance.Location.Y,
																				  myReader.ReadElementContentAsDouble());
											continue;
										}
									}

									myReader.Read();
								}
							}
						}
					}

					myReader.Read();
				}
			}

			return oInputImpedance;
		}

		/// <summary>
		/// Mirrors the input impedance reader, with CurrentReal and CurrentImag building
		/// FaultCurrent; it stops on &lt;/FaultLocation&gt; or &lt;/FaultLocationN&gt; for the
		/// given faultIndex.
		/// </summary>
		private static FaultLocation DeserializeAVCDocumentFaultLocation(int faultIndex, XmlReader myReader)
		{
			FaultLocation oFaultLocation = new FaultLocation();

			if (myReader.HasAttributes)
			{
				double real = 0;
				double imag = 0;

				while (myReader.MoveToNextAttribute())
				{
					
					if (myReader.Name == "CurrentReal")
					{
						real = double.Parse(myReader.Value);
					}
					else if (myReader.Name == "CurrentImag")
					{
						imag = double.Parse(myReader.Value);
					}
				}
				// Set whenever the element has attributes, even if neither current attribute is
				// among them, with missing parts taken as 0.
				oFaultLocation.FaultCurrent = new Math.Complex(real, imag);
				
				myReader.MoveToElement();
			}

			if (!myReader.IsEmptyElement)
			{
				myReader.Read(); //move to the child node

				while ((myReader.NodeType != XmlNodeType.EndElement ||
					   myReader.Name != "FaultLocation") && 
					   (myReader.NodeType != XmlNodeType.EndElement ||
					   myReader.Name != "FaultLocation" + faultIndex.ToString()))
				{
					if (myReader.Name == "CurrentReal")
					{
						if (myReader.NodeType != XmlNodeType.EndElement)
						{
							oFaultLocation.FaultCurrent = new Math.Complex(myReader.ReadElementContentAsDouble(), oFaultLocation.FaultCurrent.Imaginary);
							continue;
						}
					}
					else if (myReader.Name == "CurrentImag")
					{
						if (myReader.NodeType != XmlNodeType.EndElement)
						{
							oFaultLocation.FaultCurrent = new Math.Complex(oFaultLocation.FaultCurrent.Real, myReader.ReadElementContentAsDouble());
							continue;
						}
					}
					else if (myReader.Name == "Coords")
					{
						if (myReader.NodeType != XmlNodeType.EndElement)
						{
							if (myReader.HasAttributes)
							{
								double x = 0;
								double y = 0;
								double z = 0;

								while (myReader.MoveToNextAttribute())
								{
									if (myReader.Name == "X")
									{
										x = double.Parse(myReader.Value);
									}
									else if (myReader.Name == "Y")
									{
										y = double.Parse(myReader.Value);
									}
									else if (myReader.Name == "Z")
									{
										z = double.Parse(myReader.Value);
									}
								}

								oFaultLocation.Location = new Point3(x, y, z);

								myReader.MoveToElement();
							}

							if (!myReader.IsEmptyElement)
							{
								myReader.Read();//move to the child node;

								while (myReader.NodeType != XmlNodeType.EndElement ||
									   myReader.Name != "Coords")
								{
									if (myReader.Name == "X")
									{
										if (myReader.NodeType != XmlNodeType.EndElement)
										{
											oFaultLocation.Location = new Point3(myReader.ReadElementContentAsDouble(),
																				  oFaultLocation.Location.Y,
																				  oFaultLocation.Location.Z);
											continue;
										}

									}
									else if (myReader.Name == "Y")
									{
										if (myReader.NodeType != XmlNodeType.EndElement)
										{
											oFaultLocation.Location = new Point3(oFaultLocation.Location.X,
																				  myReader.ReadElementContentAsDouble(),
																				  oFaultLocation.Location.Z);
											continue;
										}
									}
									else if (myReader.Name == "Z")
									{
										if (myReader.NodeType != XmlNodeType.EndElement)
										{
											oFaultLocation.Location = new Point3(oFaultLocation.Location.X,
																				  oFaultLocation.Location.Y,
																				  myReader.ReadElementContentAsDouble());
											continue;
										}
									}

									myReader.Read();
								}
							}
						}
					}

					myReader.Read();
				}
			}

			return oFaultLocation;
		}

		/// <summary>
		/// Resistivity and Depth come from attributes and then from child elements, which win when
		/// both are given; the loop stops on &lt;/SoilLayer&gt; or &lt;/SoilLayerN&gt;.
		/// </summary>
		private static SoilLayer DeserializeAVCDocumentSoilLayer(int soilLayerIndex, XmlReader myReader)
		{
			SoilLayer oSoilLayer = new SoilLayer();

			if (myReader.HasAttributes)
			{
				while (myReader.MoveToNextAttribute())
				{
					if(myReader.Name == "Resistivity")
					{
						oSoilLayer.Resistivity = double.Parse(myReader.Value);
					}
					else if(myReader.Name == "Depth")
					{
						oSoilLayer.Depth = double.Parse(myReader.Value);
					}
				}
				myReader.MoveToElement();
			}

			if (!myReader.IsEmptyElement)
			{
				myReader.Read(); //move to the child node

				while ((myReader.NodeType != XmlNodeType.EndElement ||
					   myReader.Name != "SoilLayer") && 
					   (myReader.NodeType != XmlNodeType.EndElement ||
					   myReader.Name != "SoilLayer" + soilLayerIndex.ToString()))
				{
					if (myReader.Name == "Resistivity")
					{
						if (myReader.NodeType != XmlNodeType.EndElement)
						{
							oSoilLayer.Resistivity = myReader.ReadElementContentAsDouble();
							continue;
						}
					}
					else if (myReader.Name == "Depth")
					{
						if (myReader.NodeType != XmlNodeType.EndElement)
						{
							oSoilLayer.Depth = myReader.ReadElementContentAsDouble();
							continue;
						}
					}

					myReader.Read();
				}
			}

			return oSoilLayer;
		}

		/// <summary>
		/// Reads a Group or GroupN: its settings from attributes and then from same-named child
		/// elements, and its segments from Segment or SegmentN children added in the order met.
		/// Segments sit directly under the group here, with no wrapper element.
		/// </summary>
		private static SegmentGroup DeserializeAVCDocumentSegmentGroup(int groupIndex, XmlReader myReader)
		{
			SegmentGroup oSegGroup = new SegmentGroup();
			
			if (myReader.HasAttributes)
			{
				while (myReader.MoveToNextAttribute())
				{
					if (myReader.Name == "GroupName")
					{
						oSegGroup.Name = myReader.Value;
					}
					else if (myReader.Name == "OuterRadius")
					{
						oSegGroup.OuterRadius = double.Parse(myReader.Value);
					}
					else if (myReader.Name == "InnerRadius")
					{
						oSegGroup.InnerRadius = double.Parse(myReader.Value);
					}
					else if (myReader.Name == "GroupType")
					{
						// Codes 1 to 6 map to Grid, Stake, Counterpoise, Pipe, Boundary and
						// Construction in that order; any other number leaves GroupType as the new
						// SegmentGroup set it. The GroupType child element below uses the same
						// table.
						int type = int.Parse(myReader.Value);

						if (type == 1)
						{
							oSegGroup.GroupType = SegmentGroupType.Grid;
						}
						else if (type == 2)
						{
							oSegGroup.GroupType = SegmentGroupType.Stake;
						}
						else if (type == 3)
						{
							oSegGroup.GroupType = SegmentGroupType.Counterpoise;
						}
						else if (type == 4)
						{
							oSegGroup.GroupType = SegmentGroupType.Pipe;
						}
						else if (type == 5)
						{
							oSegGroup.GroupType = SegmentGroupType.Boundary;
						}
						else if (type == 6)
						{
							oSegGroup.GroupType = SegmentGroupType.Construction;
						}


					}
					else if (myReader.Name == "IsCovered")
					{
						// Any non-zero integer counts as covered, so "2" sets Covered to true;
						// text such as "true" makes int.Parse throw.
						if (int.Parse(myReader.Value) == 0)
						{
							oSegGroup.Covered = false;
						}
						else
						{
							oSegGroup.Covered = true;
						}
					}
					else if (myReader.Name == "Conductivity")
					{
						// The stored number is handed to Material.FromConductivity and the result
						// becomes the group's Material; the writer later writes
						// Material.Conductivity back out under the lower-case name.
						oSegGroup.Material = Material.FromConductivity(double.Parse(myReader.Value));
					}
				}
				myReader.MoveToElement();
			}

			if (!myReader.IsEmptyElement)
			{
				myReader.Read(); //move to the child node

				// As with groups, numbered segments must run Segment1, Segment2 and so on; after
				// Segment1, a following Segment3 does not match, and neither does any later
				// numbered segment, since currentSegment stays at 2.
				int currentSegment = 1;
				while ((myReader.NodeType != XmlNodeType.EndElement ||
					   myReader.Name != "Group") && 
					   (myReader.NodeType != XmlNodeType.EndElement ||
					   myReader.Name != "Group" + groupIndex.ToString()))
				{
					if (myReader.Name == "Segment")
					{
						if (myReader.NodeType != XmlNodeType.EndElement)
						{
							Segment oSegment = DeserializeAVCDocumentSegment(-1, myReader);

							oSegGroup.Segments.AddFinal(oSegment);
						}
					}
					else if(myReader.Name == "Segment" + currentSegment.ToString())
					{
						if (myReader.NodeType != XmlNodeType.EndElement)
						{
							Segment oSegment = DeserializeAVCDocumentSegment(currentSegment, myReader);

							oSegGroup.Segments.AddFinal(oSegment);

							currentSegment++;
						}
					}
					else if (myReader.Name == "GroupName")
					{
						if (myReader.NodeType != XmlNodeType.EndElement)
						{
							oSegGroup.Name = myReader.ReadElementContentAsString();
							continue;
						}
					}
					else if (myReader.Name == "OuterRadius")
					{
						if (myReader.NodeType != XmlNodeType.EndElement)
						{
							oSegGroup.OuterRadius = myReader.ReadElementContentAsDouble();
							continue;
						}
					}
					else if (myReader.Name == "InnerRadius")
					{
						if (myReader.NodeType != XmlNodeType.EndElement)
						{
							oSegGroup.InnerRadius = myReader.ReadElementContentAsDouble();
							continue;
						}
					}
					else if(myReader.Name == "Conductivity")
					{
						if(myReader.NodeType != XmlNodeType.EndElement)
						{
							oSegGroup.Material = Material.FromConductivity(myReader.ReadElementContentAsDouble());
							continue;
						}
					}
					else if (myReader.Name == "GroupType")
					{
						if (myReader.NodeType != XmlNodeType.EndElement)
						{
							int type = myReader.ReadElementContentAsInt();

							if (type == 1)
							{
								oSegGroup.GroupType = SegmentGroupType.Grid;
							}
							else if (type == 2)
							{
								oSegGroup.GroupType = SegmentGroupType.Stake;
							}
							else if (type == 3)
							{
								oSegGroup.GroupType = SegmentGroupType.Counterpoise;
							}
							else if (type == 4)
							{
								oSegGroup.GroupType = SegmentGroupType.Pipe;
							}
							else if (type == 5)
							{
								oSegGroup.GroupType = SegmentGroupType.Boundary;
							}
							else if (type == 6)
							{
								oSegGroup.GroupType = SegmentGroupType.Construction;
							}
							continue;


						}
					}
					else if (myReader.Name == "IsCovered")
					{
						if (myReader.NodeType != XmlNodeType.EndElement)
						{
							if (myReader.ReadElementContentAsInt() == 0)
							{
								oSegGroup.Covered = false;
							}
							else
							{
								oSegGroup.Covered = true;
							}
							continue;
						}
					}

					myReader.Read();
				}
			}

			return oSegGroup;
		}

		/// <summary>
		/// Accepts two shapes: Coords children directly under the segment, where the first Coords
		/// gives Start and every later one gives End, or Start and End elements that each wrap a
		/// Coords with X, Y and Z children.
		/// </summary>
		private static Segment DeserializeAVCDocumentSegment(int segmentIndex, XmlReader myReader)
		{
			Segment oSegment = new Segment();

			if (!myReader.IsEmptyElement)
			{
				myReader.Read(); //move to the child node

				// start turns true after the first Coords start tag even when that element has no
				// attributes or children, so <Coords/> followed by <Coords X="5" Y="0" Z="-1"/>
				// leaves Start untouched and sets End to (5, 0, -1).
				bool start = false;
				while ((myReader.NodeType != XmlNodeType.EndElement ||
					   myReader.Name != "Segment") && 
					   (myReader.NodeType != XmlNodeType.EndElement ||
					   myReader.Name != "Segment" + segmentIndex.ToString()))
				{
					if (myReader.Name == "Coords")
					{
						if (myReader.NodeType != XmlNodeType.EndElement)
						{
							if (myReader.HasAttributes)
							{
								double x = 0;
								double y = 0;
								double z = 0;

								while (myReader.MoveToNextAttribute())
								{
									if (myReader.Name == "X")
									{
										x = double.Parse(myReader.Value);
									}
									else if (myReader.Name == "Y")
									{
										y = double.Parse(myReader.Value);
									}
									else if (myReader.Name == "Z")
									{
										z = double.Parse(myReader.Value);
									}
								}

								if (!start)
								{
									oSegment.Start = new Point3(x, y, z);
								}
								else
								{
									oSegment.End = new Point3(x, y, z);
								}

								myReader.MoveToElement();
							}

							if (!myReader.IsEmptyElement)
							{
								myReader.Read();//move to the child node;

								while (myReader.NodeType != XmlNodeType.EndElement ||
									   myReader.Name != "Coords")
								{
									if (myReader.Name == "X")
									{
										if (myReader.NodeType != XmlNodeType.EndElement)
										{
											double value = myReader.ReadElementContentAsDouble();
											if (!start)
											{
												oSegment.Start = new Point3(value, oSegment.Start.Y, oSegment.Start.Z);
											}
											else
											{
												oSegment.End = new Point3(value, oSegment.End.Y, oSegment.End.Z);
											}
											continue;
										}

									}
									else if (myReader.Name == "Y")
									{
										if (myReader.NodeType != XmlNodeType.EndElement)
										{
											double value = myReader.ReadElementContentAsDouble();
											if (!start)
											{
												oSegment.Start = new Point3(oSegment.Start.X, value, oSegment.Start.Z);
											}
											else
											{
												oSegment.End = new Point3(oSegment.End.X, value, oSegment.End.Z);
											}
											continue;
										}
									}
									else if (myReader.Name == "Z")
									{
										if (myReader.NodeType != XmlNodeType.EndElement)
										{
											double value = myReader.ReadElementContentAsDouble();
											if (!start)
											{
												oSegment.Start = new Point3(oSegment.Start.X, oSegment.Start.Y, value);
											}
											else
											{
												oSegment.End = new Point3(oSegment.End.X, oSegment.End.Y, value);
											}
											continue;
										}
									}

									myReader.Read();
								}
							}

							start = true;
						}
					}
					else if (myReader.Name == "Start")
					{
						if (myReader.NodeType != XmlNodeType.EndElement)
						{
							// Inside Start only the X, Y and Z child elements of Coords are read,
							// not attributes on that Coords, and the reader runs to </Start>, so
							// the Coords branch above never sees this nested Coords.
							if (!myReader.IsEmptyElement)
							{
								myReader.Read(); //move to the child node

								while (myReader.NodeType != XmlNodeType.EndElement ||
									   myReader.Name != "Start")
								{
									if (myReader.Name == "Coords")
									{
										if (myReader.NodeType != XmlNodeType.EndElement)
										{
											if (!myReader.IsEmptyElement)
											{
												myReader.Read();//move to the child node

												while (myReader.NodeType != XmlNodeType.EndElement ||
													   myReader.Name != "Coords")
												{
													if (myReader.Name == "X")
													{
														if (myReader.NodeType != XmlNodeType.EndElement)
														{
															double x = myReader.ReadElementContentAsDouble();
															oSegment.Start = new Point3(x, oSegment.Start.Y, oSegment.Start.Z);
															continue;
														}

													}
													else if (myReader.Name == "Y")
													{
														if (myReader.NodeType != XmlNodeType.EndElement)
														{
															double y = myReader.ReadElementContentAsDouble();
															oSegment.Start = new Point3(oSegment.Start.X, y, oSegment.Start.Z);
															continue;
														}
													}
													else if (myReader.Name == "Z")
													{
														if (myReader.NodeType != XmlNodeType.EndElement)
														{
															double z = myReader.ReadElementContentAsDouble();
															oSegment.Start = new Point3(oSegment.Start.X, oSegment.Start.Y, z);
															continue;
														}
													}

													myReader.Read();
												}
											}

										}
									}

									myReader.Read();
								}

							}

						}
					}
					else if (myReader.Name == "End")
					{
						if (myReader.NodeType != XmlNodeType.EndElement)
						{
							// Same as the Start branch, but each coordinate read replaces one part
							// of End.
							if (!myReader.IsEmptyElement)
							{
								myReader.Read(); //move to the child node

								while (myReader.NodeType != XmlNodeType.EndElement ||
									   myReader.Name != "End")
								{
									if (myReader.Name == "Coords")
									{
										if (myReader.NodeType != XmlNodeType.EndElement)
										{
											if (!myReader.IsEmptyElement)
											{
												myReader.Read();//move to the child node

												while (myReader.NodeType != XmlNodeType.EndElement ||
													   myReader.Name != "Coords")
												{
													if (myReader.Name == "X")
													{
														if (myReader.NodeType != XmlNodeType.EndElement)
														{
															double x = myReader.ReadElementContentAsDouble();
															oSegment.End = new Point3(x, oSegment.End.Y, oSegment.End.Z);
															continue;
														}

													}
													else if (myReader.Name == "Y")
													{
														if (myReader.NodeType != XmlNodeType.EndElement)
														{
															double y = myReader.ReadElementContentAsDouble();
															oSegment.End = new Point3(oSegment.End.X, y, oSegment.End.Z);
															continue;
														}
													}
													else if (myReader.Name == "Z")
													{
														if (myReader.NodeType != XmlNodeType.EndElement)
														{
															double z = myReader.ReadElementContentAsDouble();
															oSegment.End = new Point3(oSegment.End.X, oSegment.End.Y, z);
															continue;
														}
													}

													myReader.Read();
												}
											}

										}
									}

									myReader.Read();
								}

							}

						}
					}

					myReader.Read();
				}
			}

			return oSegment;
		}

		#endregion
		#region Original EarthGrid Deserialisation


		/// <summary>
		/// Reads the layout Serialize writes, plus a leakageCalculationsValid attribute and a
		/// grid-level FaultLocation with x, y, z attributes and a grid-level CalculatedImpedance,
		/// none of which Serialize writes.
		/// </summary>
		private static EarthGrid DeserializeEarthGrid(XmlReader reader)
		{
			EarthGrid oEarthGrid = new EarthGrid();
			oEarthGrid.Deserializing = true;

			if (reader.HasAttributes)
			{
				while (reader.MoveToNextAttribute())
				{
					// new Guid throws on a malformed id, and bool.Parse accepts True or False in
					// any case, which is what bool.ToString writes. Both calculationResultsValid
					// and leakageCalculationsValid feed CalculationResultsValid, so when both are
					// present the later attribute wins.
					if (reader.Name == "id")
						oEarthGrid.ID = new Guid(reader.Value);
					else if (reader.Name == "name")
						oEarthGrid.Name = reader.Value;
					else if (reader.Name == "useDefaultFault")
						oEarthGrid.UseDefaultFault = bool.Parse(reader.Value);
					else if (reader.Name == "segmentationValid")
						oEarthGrid.SegmentationValid = bool.Parse(reader.Value);
					else if (reader.Name == "calculationResultsValid")
						oEarthGrid.CalculationResultsValid = bool.Parse(reader.Value);
					else if (reader.Name == "leakageCalculationsValid")
						oEarthGrid.CalculationResultsValid = bool.Parse(reader.Value);
					else if (reader.Name == "systemFrequency")
						oEarthGrid.SystemFrequency = double.Parse(reader.Value);
				}

				reader.MoveToElement();
			}

			if (!reader.IsEmptyElement)
			{
				reader.Read();

				while (reader.NodeType != XmlNodeType.EndElement ||
					   reader.Name != "EarthGrid")
				{
					// The wrapper branches below only step inside when the wrapper has content; an
					// empty wrapper such as <SoilLayers /> is passed by the Read at the bottom of
					// this loop.
					if (reader.Name == "SegmentGroups")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();

							while (reader.NodeType != XmlNodeType.EndElement ||
								   reader.Name != "SegmentGroups")
							{
								// The group reader is called on the SegmentGroup start tag and
								// returns on its </SegmentGroup>, so the Read below moves to the
								// next sibling and the end tag never reaches this check.
								if (reader.Name == "SegmentGroup")
								{
									SegmentGroup oSegGroup = DeserializeSegmentGroup(reader);
									oEarthGrid.SegmentGroups.Add(oSegGroup);
								}

								reader.Read();
							}

						}
					}
					else if (reader.Name == "SoilLayers")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();

							while (reader.NodeType != XmlNodeType.EndElement ||
								reader.Name != "SoilLayers")
							{
								// DeserializeSoilLayer reads attributes only and does not move the
								// reader, so this relies on each SoilLayer being an empty element,
								// as Serialize writes it; a separate </SoilLayer> end tag would
								// also match this name.
								if (reader.Name == "SoilLayer")
								{
									SoilLayer oSoilLayer = DeserializeSoilLayer(reader);
									oEarthGrid.SoilLayers.Add(oSoilLayer);
								}

								reader.Read();
							}
						}
					}
					else if (reader.Name == "FaultLocations")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();

							while (reader.NodeType != XmlNodeType.EndElement ||
								reader.Name != "FaultLocations")
							{
								if (reader.Name == "FaultLocation")
								{
									FaultLocation oFault = DeserializeFaultLocation(reader);
									oEarthGrid.Faults.Add(oFault);
								}

								reader.Read();
							}
						}
					}
					else if (reader.Name == "InputImpedances")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();

							while (reader.NodeType != XmlNodeType.EndElement ||
								reader.Name != "InputImpedances")
							{
								if (reader.Name == "InputImpedance")
								{
									InputImpedance oInputImp = DeserializeInputImpedance(reader);
									oEarthGrid.Impedances.Add(oInputImp);
								}

								reader.Read();
							}
						}
					}

					//Read old schema which allowed only one fault per grid.
					else if (reader.Name == "FaultLocation")
					{
						// Only a FaultLocation directly under EarthGrid reaches this branch, since
						// those inside FaultLocations are consumed by the loop above. Without
						// attributes nothing is added. With userOverride False or missing, x, y
						// and z are ignored, a fault at a default Point3 is added and
						// UseDefaultFault is set; with userOverride True the fault goes at (x, y,
						// z) and UseDefaultFault is cleared, overriding the useDefaultFault
						// attribute.
						bool userOverride = false;
						double x = 0;
						double y = 0;
						double z = 0;

						if (reader.HasAttributes)
						{
							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "userOverride")
								{
									userOverride = bool.Parse(reader.Value);
								}
								else if (reader.Name == "x")
								{
									x = double.Parse(reader.Value);
								}
								else if (reader.Name == "y")
								{
									y = double.Parse(reader.Value);
								}
								else if (reader.Name == "z")
								{
									z = double.Parse(reader.Value);
								}
							}
							reader.MoveToElement();

							if (!userOverride)
							{
								oEarthGrid.UseDefaultFault = true;
								oEarthGrid.Faults.Add(new FaultLocation(new Point3(), 1));

							}
							else
							{
								oEarthGrid.UseDefaultFault = false;
								oEarthGrid.Faults.Add(new FaultLocation(new Point3(x, y, z), 1));
							}
						}
					}
					else if (reader.Name == "CalculatedImpedance")
					{
						// Writes into Faults[0], so a fault must already be in the list, which the
						// grid-level FaultLocation branch above adds when it comes first. Without
						// attributes the impedance is set to 0.
						double real = 0;
						double imag = 0;

						if (reader.HasAttributes)
                        {
                            while (reader.MoveToNextAttribute())
                            {
                                if (reader.Name == "real")
                                {
                                    real = double.Parse(reader.Value);
                                }
                                else if (reader.Name == "imag")
                                {
                                    imag = double.Parse(reader.Value);
                                }
                            }

                            reader.MoveToElement();
                        }
						oEarthGrid.Faults[0].CalculatedImpedance = new Complex(real, imag);
					}

					reader.Read();
				}
			}
			// Loaded runs here while Deserializing is still true, the reverse of the AVC path,
			// where the flag is cleared first.
			oEarthGrid.Loaded();
			oEarthGrid.Deserializing = false;
			return oEarthGrid;
		}


		/// <summary>
		/// Every child of Segment is read from attributes only; an end tag has no attributes, so
		/// the HasAttributes guards keep the end tag of any child written with content from doing
		/// anything. When LeakageCurrent or SegmentVoltage is absent, the segment keeps whatever
		/// the new Segment holds.
		/// </summary>
		private static Segment DeserializeSegment(XmlReader reader)
		{
			Segment oSegment = new Segment();

			if (reader.HasAttributes)
			{
				while (reader.MoveToNextAttribute())
				{
					if (reader.Name == "id")
						oSegment.ID = new Guid(reader.Value);

				}
				reader.MoveToElement();
			}


			if (!reader.IsEmptyElement)
			{
				reader.Read();
				while (reader.NodeType != XmlNodeType.EndElement ||
					   reader.Name != "Segment")
				{
					if (reader.Name == "Start")
					{
						if (reader.HasAttributes)
						{
							double x = 0;
							double y = 0;
							double z = 0;

							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "x")
								{
									x = double.Parse(reader.Value);
								}
								else if (reader.Name == "y")
								{
									y = double.Parse(reader.Value);
								}
								else if (reader.Name == "z")
								{
									z = double.Parse(reader.Value);
								}
							}

							oSegment.Start = new Point3(x, y, z);

							reader.MoveToElement();
						}
					}
					else if (reader.Name == "End")
					{
						if (reader.HasAttributes)
						{
							double x = 0;
							double y = 0;
							double z = 0;

							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "x")
								{
									x = double.Parse(reader.Value);
								}
								else if (reader.Name == "y")
								{
									y = double.Parse(reader.Value);
								}
								else if (reader.Name == "z")
								{
									z = double.Parse(reader.Value);
								}
							}

							oSegment.End = new Point3(x, y, z);

							reader.MoveToElement();
						}
					}
					else if (reader.Name == "LeakageCurrent")
					{
						if (reader.HasAttributes)
						{
							double real = 0;
							double imag = 0;

							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "real")
								{
									real = double.Parse(reader.Value);
								}
								else if (reader.Name == "imag")
								{
									imag = double.Parse(reader.Value);
								}
							}

							oSegment.LeakageCurrent = new Complex(real, imag);

							reader.MoveToElement();
						}
					}
					else if (reader.Name == "SegmentVoltage")
					{
						if (reader.HasAttributes)
						{
							double real = 0;
							double imag = 0;

							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "real")
								{
									real = double.Parse(reader.Value);
								}
								else if (reader.Name == "imag")
								{
									imag = double.Parse(reader.Value);
								}
							}

							oSegment.SegmentVoltage = new Complex(real, imag);

							reader.MoveToElement();
						}
					}

					reader.Read();
				}
			}

			return oSegment;
		}


		/// <summary>
		/// groupType is cast straight back from the integer Serialize wrote with
		/// (int)group.GroupType, without the 1-to-6 table the AVC reader uses; colour is rebuilt
		/// with Color.FromArgb from the integer ToArgb produced.
		/// </summary>
		private static SegmentGroup DeserializeSegmentGroup(XmlReader reader)
		{
			SegmentGroup oSegGroup = new SegmentGroup();

			if (reader.HasAttributes)
			{
				while (reader.MoveToNextAttribute())
				{
					if (reader.Name == "id")
						oSegGroup.ID = new Guid(reader.Value);
					else if (reader.Name == "name")
						oSegGroup.Name = reader.Value;
					else if (reader.Name == "outerRadius")
						oSegGroup.OuterRadius = double.Parse(reader.Value);
					else if (reader.Name == "innerRadius")
						oSegGroup.InnerRadius = double.Parse(reader.Value);
					else if (reader.Name == "conductivity")
						oSegGroup.Material = Material.FromConductivity(double.Parse(reader.Value));
					else if (reader.Name == "covered")
						oSegGroup.Covered = bool.Parse(reader.Value);
					else if (reader.Name == "includeInCalcs")
						oSegGroup.IncludeInCalcs = bool.Parse(reader.Value);
					else if (reader.Name == "visible")
						oSegGroup.Visible = bool.Parse(reader.Value);
					else if (reader.Name == "groupType")
						oSegGroup.GroupType = (SegmentGroupType)int.Parse(reader.Value);
					else if (reader.Name == "colour")
						oSegGroup.Colour = Color.FromArgb(int.Parse(reader.Value));
				}
				reader.MoveToElement();
			}


			if (!reader.IsEmptyElement)
			{
				reader.Read();

				while (reader.NodeType != XmlNodeType.EndElement ||
					   reader.Name != "SegmentGroup")
				{
					// Segments sit inside a Segments wrapper in this layout; each one is read by
					// DeserializeSegment, which returns on </Segment>.
					if (reader.Name == "Segments")
					{
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							while (reader.NodeType != XmlNodeType.EndElement ||
								   reader.Name != "Segments")
							{
								if (reader.Name == "Segment")
								{
									Segment oSegment = DeserializeSegment(reader);
									oSegGroup.Segments.AddFinal(oSegment);
								}

								reader.Read();
							}
						}
					}
					else if (reader.Name == "LeakageCurrent")
					{
						// Present only when the writer found the grid's calculation results valid;
						// otherwise the group keeps the LeakageCurrent of a new SegmentGroup.
						if (reader.HasAttributes)
						{
							double real = 0;
							double imag = 0;

							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "real")
								{
									real = double.Parse(reader.Value);
								}
								else if (reader.Name == "imag")
								{
									imag = double.Parse(reader.Value);
								}
							}

							oSegGroup.LeakageCurrent = new Complex(real, imag);

							reader.MoveToElement();
						}
					}

					reader.Read();
				}
			}
			return oSegGroup;
		}


		/// <summary>
		/// Reads resistivity and depth attributes and leaves the reader on the SoilLayer start tag;
		/// a missing attribute leaves the value the new SoilLayer already has.
		/// </summary>
		private static SoilLayer DeserializeSoilLayer(XmlReader reader)
		{
			SoilLayer oSoilLayer = new SoilLayer();

			if (reader.HasAttributes)
			{
				while (reader.MoveToNextAttribute())
				{
					if (reader.Name == "resistivity")
						oSoilLayer.Resistivity = double.Parse(reader.Value);
					else if (reader.Name == "depth")
						oSoilLayer.Depth = double.Parse(reader.Value);
				}
				reader.MoveToElement();
			}
			return oSoilLayer;
		}


		/// <summary>
		/// Reads Location, FaultCurrent and CalculatedImpedance children, each from x, y, z or
		/// real, imag attributes with missing parts taken as 0; an empty &lt;FaultLocation/&gt;
		/// yields a FaultLocation with its defaults.
		/// </summary>
		private static FaultLocation DeserializeFaultLocation(XmlReader reader)
		{
			FaultLocation oFaultLocation = new FaultLocation();

			if (!reader.IsEmptyElement)
			{
				reader.Read();

				while (reader.NodeType != XmlNodeType.EndElement ||
					   reader.Name != "FaultLocation")
				{
					if (reader.Name == "Location")
					{
						if (reader.HasAttributes)
						{
							double x = 0;
							double y = 0;
							double z = 0;

							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "x")
								{
									x = double.Parse(reader.Value);
								}
								else if (reader.Name == "y")
								{
									y = double.Parse(reader.Value);
								}
								else if (reader.Name == "z")
								{
									z = double.Parse(reader.Value);
								}
							}

							oFaultLocation.Location = new Point3(x, y, z);

							reader.MoveToElement();
						}
					}
					else if (reader.Name == "FaultCurrent")
					{
						if (reader.HasAttributes)
						{
							double real = 0;
							double imag = 0;

							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "real")
								{
									real = double.Parse(reader.Value);
								}
								else if (reader.Name == "imag")
								{
									imag = double.Parse(reader.Value);
								}
							}

							oFaultLocation.FaultCurrent = new Complex(real, imag);

							reader.MoveToElement();
						}
					}
					else if (reader.Name == "CalculatedImpedance")
					{
						if (reader.HasAttributes)
						{
							double real = 0;
							double imag = 0;

							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "real")
								{
									real = double.Parse(reader.Value);
								}
								else if (reader.Name == "imag")
								{
									imag = double.Parse(reader.Value);
								}
							}

							oFaultLocation.CalculatedImpedance = new Complex(real, imag);

							reader.MoveToElement();
						}
					}
					reader.Read();
				}
			}

			return oFaultLocation;
		}


		/// <summary>
		/// Same pattern as the fault reader: Location, Impedance and CalculatedCurrent children,
		/// each read from attributes, with the loop ending on &lt;/InputImpedance&gt;.
		/// </summary>
		private static InputImpedance DeserializeInputImpedance(XmlReader reader)
		{
			InputImpedance oInputImpedance = new InputImpedance();


			if (!reader.IsEmptyElement)
			{
				reader.Read();

				while (reader.NodeType != XmlNodeType.EndElement ||
					   reader.Name != "InputImpedance")
				{
					if (reader.Name == "Location")
					{
						if (reader.HasAttributes)
						{
							double x = 0;
							double y = 0;
							double z = 0;

							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "x")
								{
									x = double.Parse(reader.Value);
								}
								else if (reader.Name == "y")
								{
									y = double.Parse(reader.Value);
								}
								else if (reader.Name == "z")
								{
									z = double.Parse(reader.Value);
								}
							}

							oInputImpedance.Location = new Point3(x, y, z);

							reader.MoveToElement();
						}
					}
					else if (reader.Name == "Impedance")
					{
						if (reader.HasAttributes)
						{
							double real = 0;
							double imag = 0;

							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "real")
								{
									real = double.Parse(reader.Value);
								}
								else if (reader.Name == "imag")
								{
									imag = double.Parse(reader.Value);
								}
							}

							oInputImpedance.Impedance = new Complex(real, imag);

							reader.MoveToElement();
						}
					}
					else if (reader.Name == "CalculatedCurrent")
					{
						if (reader.HasAttributes)
						{
							double real = 0;
							double imag = 0;

							while (reader.MoveToNextAttribute())
							{
								if (reader.Name == "real")
								{
									real = double.Parse(reader.Value);
								}
								else if (reader.Name == "imag")
								{
									imag = double.Parse(reader.Value);
								}
							}

							oInputImpedance.CalculatedCurrent = new Complex(real, imag);

							reader.MoveToElement();
						}
					}

					reader.Read();
				}
			}
			return oInputImpedance;
		}


		#endregion


		#region HelperMethods

		/// <summary>
		/// Writes Location, Impedance and CalculatedCurrent as three empty child elements every
		/// time, using the lower-case attribute names DeserializeInputImpedance looks for.
		/// </summary>
		private static void Serialize(XmlWriter writer, InputImpedance impedance)
		{
			writer.WriteStartElement("InputImpedance");
			writer.WriteStartElement("Location");
			writer.WriteAttributeString("x", impedance.Location.X.ToString());
			writer.WriteAttributeString("y", impedance.Location.Y.ToString());
			writer.WriteAttributeString("z", impedance.Location.Z.ToString());
			writer.WriteEndElement();

			writer.WriteStartElement("Impedance");
			writer.WriteAttributeString("real", impedance.Impedance.Real.ToString());
			writer.WriteAttributeString("imag", impedance.Impedance.Imaginary.ToString());
			writer.WriteEndElement();

			writer.WriteStartElement("CalculatedCurrent");
			writer.WriteAttributeString("real", impedance.CalculatedCurrent.Real.ToString());
			writer.WriteAttributeString("imag", impedance.CalculatedCurrent.Imaginary.ToString());
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
		/// <summary>
		/// CalculatedImpedance is written whether or not results are valid, unlike the leakage
		/// values of groups and segments, which depend on CalculationResultsValid.
		/// </summary>
		private static void Serialize(XmlWriter writer, FaultLocation currentFault)
		{
			writer.WriteStartElement("FaultLocation");
			writer.WriteStartElement("Location");
			writer.WriteAttributeString("x", currentFault.Location.X.ToString());
			writer.WriteAttributeString("y", currentFault.Location.Y.ToString());
			writer.WriteAttributeString("z", currentFault.Location.Z.ToString());
			writer.WriteEndElement();
			writer.WriteStartElement("FaultCurrent");
			writer.WriteAttributeString("real", currentFault.FaultCurrent.Real.ToString());
			writer.WriteAttributeString("imag", currentFault.FaultCurrent.Imaginary.ToString());
			writer.WriteEndElement();
			writer.WriteStartElement("CalculatedImpedance");
			writer.WriteAttributeString("real", currentFault.CalculatedImpedance.Real.ToString());
			writer.WriteAttributeString("imag", currentFault.CalculatedImpedance.Imaginary.ToString());
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		/// <summary>
		/// No child content, so XmlWriter closes the element as empty, the shape
		/// DeserializeSoilLayer depends on.
		/// </summary>
		private static void Serialize(XmlWriter writer, SoilLayer currentLayer)
		{
			writer.WriteStartElement("SoilLayer");
			writer.WriteAttributeString("resistivity", currentLayer.Resistivity.ToString());
			writer.WriteAttributeString("depth", currentLayer.Depth.ToString());
			writer.WriteEndElement();
		}
		/// <summary>
		/// group.EarthGrid must be set, since its CalculationResultsValid decides whether
		/// LeakageCurrent is written. Every attribute is written before the first child element
		/// starts, as XmlWriter requires.
		/// </summary>
		private static void Serialize(XmlWriter writer, SegmentGroup group)
		{
			writer.WriteStartElement("SegmentGroup");

			writer.WriteAttributeString("id", group.ID.ToString());
			writer.WriteAttributeString("name", group.Name);
			writer.WriteAttributeString("outerRadius", group.OuterRadius.ToString());
			writer.WriteAttributeString("innerRadius", group.InnerRadius.ToString());
			writer.WriteAttributeString("conductivity", group.Material.Conductivity.ToString());
			writer.WriteAttributeString("covered", group.Covered.ToString());
			writer.WriteAttributeString("colour", group.Colour.ToArgb().ToString());
			writer.WriteAttributeString("includeInCalcs", group.IncludeInCalcs.ToString());
			writer.WriteAttributeString("visible", group.Visible.ToString());
			// The enum goes out as its integer value so DeserializeSegmentGroup can cast it back.
			writer.WriteAttributeString("groupType", ((int)group.GroupType).ToString());

			if (group.EarthGrid.CalculationResultsValid)
			{
				writer.WriteStartElement("LeakageCurrent");
				writer.WriteAttributeString("real", group.LeakageCurrent.Real.ToString());
				writer.WriteAttributeString("imag", group.LeakageCurrent.Imaginary.ToString());
				writer.WriteEndElement();
			}

			writer.WriteStartElement("Segments");
			foreach (Segment item in group.Segments)
			{
				Serialize(writer, item);
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
		/// <summary>
		/// Start and End carry x, y, z attributes; LeakageCurrent and SegmentVoltage are written
		/// only when segment.EarthGrid reports valid results, so a file saved without valid results
		/// reads back with those values left at the Segment defaults.
		/// </summary>
		private static void Serialize(XmlWriter writer, Segment segment)
		{
			writer.WriteStartElement("Segment");
			writer.WriteAttributeString("id", segment.ID.ToString());
			writer.WriteStartElement("Start");
			writer.WriteAttributeString("x", segment.Start.X.ToString());
			writer.WriteAttributeString("y", segment.Start.Y.ToString());
			writer.WriteAttributeString("z", segment.Start.Z.ToString());
			writer.WriteEndElement();
			writer.WriteStartElement("End");
			writer.WriteAttributeString("x", segment.End.X.ToString());
			writer.WriteAttributeString("y", segment.End.Y.ToString());
			writer.WriteAttributeString("z", segment.End.Z.ToString());
			writer.WriteEndElement();

			if (segment.EarthGrid.CalculationResultsValid)
			{
				writer.WriteStartElement("LeakageCurrent");
				writer.WriteAttributeString("real", segment.LeakageCurrent.Real.ToString());
				writer.WriteAttributeString("imag", segment.LeakageCurrent.Imaginary.ToString());
				writer.WriteEndElement();
			}

			if (segment.EarthGrid.CalculationResultsValid)
			{
				writer.WriteStartElement("SegmentVoltage");
				writer.WriteAttributeString("real", segment.SegmentVoltage.Real.ToString());
				writer.WriteAttributeString("imag", segment.SegmentVoltage.Imaginary.ToString());
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}
		#endregion
	}
}
