/*
 * Recalculates every pole input of the project selected in the tree, and disposes the form's
 * components. After the user confirms, the project is archived to CSV, then each input is loaded
 * with its related entities. For each input its soil layers are rebuilt and the calculator is run.
 * The result then updates the input's existing output row, or is added as a new one, and is saved
 * before the next input. The lowest-Id input is kept so the tree can be reloaded onto that pole,
 * and any exception ends the batch with an error message.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Windows.Forms;
using FENRERA.Calculator;
using FENRERA.DataContexts;
using FENRERA.Entities;

namespace FENRERA_WinForms
{
    public partial class FormMain : Form
    {
        #region -Ribbon Tools-
        #region batchCalculationToolStripMenuItem_Click(object sender, EventArgs e)
        private void batchCalculationToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Nothing runs unless the user answers Yes.
            if (MessageBox.Show("Please ensure all records are saved before continuing.\r\n\nDo you wish to continue?",

            "Confirmation - All Records Saved?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)

            {
                // The batch runs synchronously in the click handler, so the wait cursor stays up
                // and the form is unresponsive until every input is processed.
                Cursor.Current = Cursors.WaitCursor;

                try
                {
                    var node = this.treeViewProjects.SelectedNode;

                    // With no selected node, or a node whose Tag is not a Project, the handler
                    // returns without any message.
                    if (node == null) return;

                    var proj = node.Tag as Project;

                    if (proj == null) return;

                    Input affectedInput = null;
                    using (var dbContext = new FENRERA_DB())
                    {

                        try
                        {
                            // Export failures are swallowed, so the recalculation still runs even
                            // when the archive cannot be written.
                            ExportProjectToCsv(DataInformation.ArchiveDirectory, proj);
                        }
                        catch (Exception)
                        {
                        }
                        // ToList finishes the query before the loop, so SaveChanges inside the
                        // loop never runs against an open result set. Ordering by Id makes the
                        // first input predictable.
                        foreach (var input in dbContext.Inputs
                                                        .Include(i => i.Pole)
                                                        .Include(i => i.PoleType)
                                                        .Include(i => i.BackfillType)
                                                        .Include(i => i.SoilData)
                                                        .Include(i => i.SoilOccurrence)
                                                        .Include(i => i.Criticality)
                                                        .Include(i => i.Outputs)
                                                        .Include(i => i.Outputs.Select(o => o.RequiredPole))
                                                        .Include(i => i.Outputs.Select(o => o.GoverningLimit))
                                                        .Where(i => i.ProjectID == proj.Id)
                                                        .OrderBy(i => i.Id)
                                                        .ToList())
                        {
                            // Only the first input, which has the lowest Id, is kept. It is used
                            // afterwards to reselect the tree and to name the pole in the
                            // completion message.
                            if (affectedInput == null)
                            {
                                affectedInput = input;
                            }
                            SoilSymbolOccurrence symbolOccurrence;
                            // Layers are built for the stored water table depth. The returned
                            // occurrence is not used further here.
                            input.ListSoilLayers = FENRERA_DB_Access.GetSoilLayersForInput(input, dbContext, out symbolOccurrence, input.DepthToWaterTable);

                            // The pole, its type and the backfill are fetched by their stored IDs
                            // and assigned explicitly before the calculator reads them.
                            input.Pole = dbContext.Poles.Find(input.PoleID);
                            input.Pole.PoleType = dbContext.PoleTypes.Find(input.PoleTypeID);
                            input.BackfillType = dbContext.BackfillTypes.Find(input.BackfillTypeID);

                            // A new calculator is built for each input, so no calculation state
                            // carries over between inputs.
                            var calculator = new FenreraCalculator(new CalcIO(input, false));

                            calculator.Initialise();

                            var output = calculator.DoCalc(null);

                            // After the calculation, layers are reloaded without a water table
                            // depth when the derived depth is below 40. The layers detached
                            // below are these reloaded ones, not the ones the calculator used.
                            if (input.WaterTableDepthDerived < FenreraCalculator.MAX_LAYER_DEPTH)
                            {
                                SoilSymbolOccurrence soilOccurrenceUnusable;
                                input.ListSoilLayers = FENRERA_DB_Access.GetSoilLayersForInput(input, dbContext, out soilOccurrenceUnusable, null);
                            }
                            // Stamps the output with the input's key code.
                            output.InputHashCode = input.GetKeyCode();

                            // Detached layers leave change tracking, so SaveChanges does not write
                            // them back to the database.
                            foreach (var soilLayer in input.ListSoilLayers)
                            {
                                dbContext.Entry(soilLayer).State = EntityState.Detached;
                            }
                            // Due to a bug is the Entity Framework using lazy-loading (virtual collections) it is necessary to obtain any existing associated record from the data base and then update
                            var updatedOutput = dbContext.Outputs.Where(o => o.InputID == input.Id).FirstOrDefault();
                            // If updatedOutput exists the update otherwise create a new record
                            if (updatedOutput != null)
                            {
                                // Copies the new results onto the tracked row, so the existing
                                // record is updated rather than duplicated.
                                updatedOutput.Update(output);
                            }
                            else
                            {
                                dbContext.Outputs.Add(output);
                            }
                            // Reload overwrites the pole's tracked values with the database
                            // values, so changes made to it during the calculation are not saved.
                            dbContext.Entry(input.Pole).Reload();
                            // Saving after each input means inputs finished before a later failure
                            // stay saved.
                            dbContext.SaveChanges();
                        }
                    }

                    if (affectedInput != null)
                    {
                        // Rebuilds the projects tree focused on the first processed input.
                        LoadProjectsTree(affectedInput, null, null, true, true);
                        MessageBox.Show("Batch Calc is now complete.\r\nNow displaying Pole \"" + affectedInput.PoleName + "\"", "Batch Calc Status",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // Reached when the selected project has no inputs.
                        MessageBox.Show("No pole inputs detected to run Batch Calc.", "Batch Calc Status",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception stops the remaining inputs. Earlier saves are not rolled back.
                    MessageBox.Show("Batch Calc did not complete.\r\n" + ex.Message, "Batch Calc Status",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                Cursor.Current = Cursors.Default;
            }
        }
        #endregion
        #endregion
        #region -System-
        #region # Methods #
        #region Dispose(bool disposing)
        /// <summary>
        /// Disposes the designer-created components before the base form's own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion
        #endregion
    }
}
