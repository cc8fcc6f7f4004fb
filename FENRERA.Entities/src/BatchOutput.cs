/*
 * Holds one batch calculation result for a pole, criticality, backfill type and soil symbol
 * occurrence. It stores the required embedment depths for three cases, groundline deflections and
 * rotations, and a bending moment. Update copies the values of one result row onto an existing
 * row.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FENRERA.Entities
{
    public class BatchOutput
    {
        public virtual Int32 Id { get; set; }     // ID (Primary key)

        public int? PoleID { get; set; }
        public virtual Pole Pole { get; set; }

        public int? CriticalityID { get; set; }
        public virtual Criticality Criticality { get; set; }

        public int? BackfillTypeID { get; set; }
        public virtual BackfillType BackfillType { get; set; }

        public int? SoilSymbolOccurrenceID  { get; set; }
        public SoilSymbolOccurrence SoilSymbolOccurrence { get; set; }
        public bool ValidCalc { get; set; }

        public double? RequiredEmbedmentDepthSustained { get; set; }
        public double? RequiredEmbedmentDepthServiceability { get; set; }
        public double? RequiredEmbedmentDepthUltimate { get; set; }




        /// <summary>
        /// The Ultimate_, Serv_ and Perm_ deflection and rotation results use the same names as the
        /// result fields on Output, which also stores the matching limits.
        /// </summary>
        public double? Ultimate_GL_DeflectionResult { get; set; }
        public double? Ultimate_GL_RotationResult { get; set; }
        public double? Serv_GL_DeflectionResult { get; set; }
        public double? Serv_GL_RotationResult { get; set; }
        public double? Perm_GL_DeflectionResult { get; set; }
        public double? Perm_GL_RotationResult { get; set; }
        public double? BendingMoment { get; set; }


        /// <summary>
        /// Copies every foreign key and result value from right but leaves Id and the navigation
        /// properties alone, so the target keeps its identity. Loaded related objects may then
        /// disagree with the copied keys until they are reloaded. Throws NullReferenceException if
        /// right is null.
        /// </summary>
        public void Update(BatchOutput right)
        {
            ValidCalc = right.ValidCalc;

            PoleID = right.PoleID;
            CriticalityID = right.CriticalityID;
            BackfillTypeID = right.BackfillTypeID;
            SoilSymbolOccurrenceID = right.SoilSymbolOccurrenceID;

            RequiredEmbedmentDepthServiceability = right.RequiredEmbedmentDepthServiceability;
            RequiredEmbedmentDepthSustained = right.RequiredEmbedmentDepthSustained;
            RequiredEmbedmentDepthUltimate = right.RequiredEmbedmentDepthUltimate;

            Ultimate_GL_DeflectionResult = right.Ultimate_GL_DeflectionResult;
            Ultimate_GL_RotationResult = right.Ultimate_GL_RotationResult;
            Serv_GL_DeflectionResult = right.Serv_GL_DeflectionResult;
            Serv_GL_RotationResult = right.Serv_GL_RotationResult;
            Perm_GL_DeflectionResult = right.Perm_GL_DeflectionResult;
            Perm_GL_RotationResult = right.Perm_GL_RotationResult;
            BendingMoment = right.BendingMoment;

        }



    }
}
