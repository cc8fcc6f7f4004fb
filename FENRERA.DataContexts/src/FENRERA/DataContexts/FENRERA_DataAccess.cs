/*
 * Loads the soil layer profile for an input, either from shared soil data matched by SoilDataID
 * and SoilOccurrenceID or from the input's own UserSoilLayer rows. GetSoilLayersForInput picks the
 * source from Input.UseUserSoil. Both loaders then sum thicknesses divided by 100 into base depths
 * and pin the deepest layer's base to 40. When a water table shallower than 40 is given, they
 * split the layer it falls in. The returned layer objects are not tracked by the context.
 */
using FENRERA.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration;

namespace FENRERA.DataContexts
{
    public class FENRERA_DB_Access
    {
        public static List<SoilLayer> GetSoilLayers(int? soilDataId, int? soilOccurrenceId, FENRERA_DB db, out SoilSymbolOccurrence sso, double? waterTableDepth)
        {
            sso = null;
            List<SoilLayer> layers = new List<SoilLayer>();
            if (soilDataId != null && soilOccurrenceId != null)
            {
                // The string Include paths must match the navigation property names exactly.
                // AsNoTracking keeps the layers detached, so the edits below never reach the
                // database. Only the first matching row is used, and no ordering is applied before
                // taking it.
                sso = db.SoilSymbolOccurrences
                    .AsNoTracking()
                    .Include(s => s.SoilLayers)
                    .Include("SoilLayers.SoilStrength")
                    .Include("SoilLayers.SoilStrength.SoilTypePrimary")
                    .Where(s => s.SoilDataID == soilDataId.Value && s.SoilOccurrenceID == soilOccurrenceId.Value)
                    .FirstOrDefault();

                if (sso != null)
                {
                    layers = sso.SoilLayers.ToList();
                    // Sort uses SoilLayer's default comparer. The base-depth sum below accumulates
                    // in list order, so it relies on this order.
                    layers.Sort();
                }
            }

            // Calculate the base depth of each layer
            double baseDepth = 0;
            // Example: thicknesses 100, 200 and 50 give base depths 1.0, 3.0 and 3.5. The last is
            // then replaced by 40, so the deepest layer reaches 40 whatever its stored thickness.
            foreach (SoilLayer layer in layers)
            {
                baseDepth += layer.ThicknessCM / 100.0;
                layer.BaseDepth = baseDepth;
            }
            if (layers.Count > 0 && layers.Last() != null)
                layers.Last().BaseDepth = 40;


            // Insert the Water Table layer
            if (waterTableDepth != null && waterTableDepth.Value < 40)
            {
                // Find the WT layer
                SoilLayer wtLayer = null;
                foreach (SoilLayer layer in layers)
                {
                    // The first layer whose base lies strictly below the water table is chosen. A
                    // water table exactly at a base depth therefore selects the next layer down.
                    if (layer.BaseDepth > waterTableDepth.Value)
                    {
                        wtLayer = layer;
                        break;
                    }
                }
                if (wtLayer != null)
                {
                    //Create a new layer to be pasted into the gap
                    SoilLayer layerWT = new SoilLayer(wtLayer);
                    int wtIndex = layers.IndexOf(wtLayer);
                    double oldBaseDepth = wtLayer.BaseDepth;
                    double amount = wtLayer.BaseDepth - waterTableDepth.Value;
                    // realBase is built from thickness rather than BaseDepth because the deepest
                    // layer's BaseDepth was forced to 40. Example with the layers above and a
                    // water table at 2.0: realBase is 1.0 + 2.0 = 3.0 and amountInCM is 100. The
                    // 200 layer keeps 100 with base 2.0, and a new 100 layer with base 3.0 follows
                    // it. At 3.2 the deepest layer is chosen: it keeps 20 with base 3.2, and the
                    // new layer gets 30 with base 40.
                    double realBase = (wtIndex > 0 ? layers[wtIndex - 1].BaseDepth : 0) + wtLayer.ThicknessCM / 100.0;
                    int amountInCM = (int)(Math.Round((realBase - waterTableDepth.Value) * 100, 0));
                    // Now change the existing layer
                    wtLayer.ThicknessCM = wtLayer.ThicknessCM - amountInCM;
                    wtLayer.BaseDepth = wtLayer.BaseDepth - amount;
                    // Prepare the new layer then insert it in the right spot
                    layerWT.ThicknessCM = amountInCM;
                    layerWT.BaseDepth = oldBaseDepth;
                    layers.Insert(wtIndex + 1, layerWT);
                    // Now fix the layer IDs
                    for (int i = 0; i < layers.Count; i++)
                    {
                        // Renumbering runs only after a split; otherwise LayerNum keeps the values
                        // that were loaded.
                        layers[i].LayerNum = i + 1;
                    }
                }
            }

            return layers;
        }

        public static List<SoilLayer> GetUserSoilLayers(int? inputId, FENRERA_DB db, double? waterTableDepth)
        {
            List<SoilLayer> layers = new List<SoilLayer>();

            if (inputId != null)
            {
                // Each user layer below triggers its own query for the SoilStrength with the same
                // SoilTypePrimaryID and SoilStrengthCodeID. Rows with no match are left out, so
                // LayerNum values can have gaps unless a water-table split renumbers them.
                List<FENRERA.Entities.UserSoilLayer> sus = db.UserSoilLayers.Where(u => u.InputID == inputId.Value).OrderBy(u => u.LayerNum).ToList();
                if (sus != null && sus.Count > 0)
                {
                    foreach (FENRERA.Entities.UserSoilLayer usl in sus)
                    {
                        SoilLayer sl = new SoilLayer();
                        sl.LayerNum = usl.LayerNum;
                        // Multiplying by 100 and casting drops any fraction of a centimetre.
                        sl.ThicknessCM = (int)(usl.ThicknessM * 100);

                        SoilStrength ss = db.SoilStrengths
                            .Include(u => u.SoilTypePrimary)
                            .Include(u => u.SoilStrengthCode)
                            .Where(s => s.SoilTypePrimaryID == usl.SoilTypePrimaryID &&  s.SoilStrengthCodeID == usl.SoilStrengthCodeID)
                            .FirstOrDefault();

                        if (ss != null)
                        {
                            sl.SoilStrength = ss;
                            sl.SoilStrengthID = ss.Id;
                            layers.Add(sl);
                        }
                    }
                }

            }          
           

            // Calculate the base depth of each layer
            double baseDepth = 0;
            // From here on the steps repeat GetSoilLayers exactly, so a change to the base-depth
            // or split rules must be made in both places.
            foreach (SoilLayer layer in layers)
            {
                baseDepth += layer.ThicknessCM / 100.0;
                layer.BaseDepth = baseDepth;
            }
            if (layers.Count > 0 && layers.Last() != null)
                layers.Last().BaseDepth = 40;


            // Insert the Water Table layer
            if (waterTableDepth != null && waterTableDepth.Value < 40)
            {
                // Find the WT layer
                SoilLayer wtLayer = null;
                foreach (SoilLayer layer in layers)
                {
                    if (layer.BaseDepth > waterTableDepth.Value)
                    {
                        wtLayer = layer;
                        break;
                    }
                }
                if (wtLayer != null)
                {
                    //Create a new layer to be pasted into the gap
                    SoilLayer layerWT = new SoilLayer(wtLayer);
                    int wtIndex = layers.IndexOf(wtLayer);
                    double oldBaseDepth = wtLayer.BaseDepth;
                    double amount = wtLayer.BaseDepth - waterTableDepth.Value;
                    double realBase = (wtIndex > 0 ? layers[wtIndex - 1].BaseDepth : 0) + wtLayer.ThicknessCM / 100.0;
                    int amountInCM = (int)(Math.Round((realBase - waterTableDepth.Value) * 100, 0));
                    // Now change the existing layer
                    wtLayer.ThicknessCM = wtLayer.ThicknessCM - amountInCM;
                    wtLayer.BaseDepth = wtLayer.BaseDepth - amount;
                    // Prepare the new layer then insert it in the right spot
                    layerWT.ThicknessCM = amountInCM;
                    layerWT.BaseDepth = oldBaseDepth;
                    layers.Insert(wtIndex + 1, layerWT);
                    // Now fix the layer IDs
                    for (int i = 0; i < layers.Count; i++)
                    {
                        layers[i].LayerNum = i + 1;
                    }
                }
            }

            return layers;
        }

        public static List<SoilLayer> GetSoilLayersForInput(Input input, FENRERA_DB db, out SoilSymbolOccurrence sso, double? waterTableDepth = null)
        {
            sso = null;
            List<SoilLayer> layers = null;

            // input must not be null. With UseUserSoil set, the shared soil ids are ignored and
            // sso stays null; otherwise the input's UserSoilLayer rows are ignored. A null
            // waterTableDepth skips the split.
            if (input.UseUserSoil)
                layers = FENRERA_DB_Access.GetUserSoilLayers(input.Id, db, waterTableDepth);
            else
                layers = FENRERA_DB_Access.GetSoilLayers(input.SoilDataID, input.SoilOccurrenceID, db, out sso, waterTableDepth);
            
            return layers;
        }
    }


    // SQLite support
    public class MyConfiguration : DbConfiguration
    {
        /// <summary>
        /// Entity Framework 6 picks up this DbConfiguration subclass by itself because it sits in
        /// the same assembly as FENRERA_DB.
        /// </summary>
        public MyConfiguration()
        {
            SetProviderFactory("System.Data.SQLite.EF6", System.Data.SQLite.EF6.SQLiteProviderFactory.Instance);
            // The plain "Data Source=" string of FENRERA_DB is opened through the SQLite provider:
            // ADO.NET factory, Entity Framework services under both invariant names, the default
            // connection factory and the resolver that maps a connection back to its factory.
            SetProviderFactory("System.Data.SQLite", System.Data.SQLite.SQLiteFactory.Instance);
            var services = (System.Data.Entity.Core.Common.DbProviderServices)((System.IServiceProvider)System.Data.SQLite.EF6.SQLiteProviderFactory.Instance).GetService(typeof(System.Data.Entity.Core.Common.DbProviderServices));
            SetProviderServices("System.Data.SQLite", services);
            SetProviderServices("System.Data.SQLite.EF6", services);
            // The factory is given the EF6 invariant name, so connections built from FENRERA_DB's
            // connection string come from the provider factory registered under that name above.
            SetDefaultConnectionFactory(new System.Data.Entity.Infrastructure.SqlCeConnectionFactory("System.Data.SQLite.EF6"));
            SetProviderFactoryResolver(new SQLiteFactoryResolver());
        }
    }
}
