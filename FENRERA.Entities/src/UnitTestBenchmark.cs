/*
 * Stores expected results for a numbered unit test. It holds the calculator version, the increment
 * option, the required pole and embedment depth, and groundline deflection and rotation results
 * for the Ultimate, Serv and Perm cases. It also records who ran it and when.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FENRERA.Entities
{
    public class UnitTestBenchmark
    {
        public virtual Int32 Id { get; set; }     // ID (Primary key)

        public int UnitTestNumber { get; set; }

        public int CalculatorVersion { get; set; }
        public bool UseLargeIncrements { get; set; }


        public int? RequiredPoleID { get; set; }
        public virtual Pole RequiredPole { get; set; }

        public double RequiredEmbedmentDepth { get; set; }

        public Double? Ultimate_GL_DeflectionResult { get; set; }
        public Double? Ultimate_GL_RotationResult { get; set; }
        public Double? Serv_GL_DeflectionResult { get; set; }
        public Double? Serv_GL_RotationResult { get; set; }
        public Double? Perm_GL_DeflectionResult { get; set; }
        public Double? Perm_GL_RotationResult { get; set; }

        public DateTime CalculationsDate { get; set; }

        public Guid? UserID { get; set; } // the person who ran the calcs


        /// <summary>
        /// Copies every value from right, including UnitTestNumber and CalculatorVersion, but
        /// leaves Id and the RequiredPole navigation property unchanged. RequiredPole may therefore
        /// disagree with the copied RequiredPoleID until it is reloaded. Throws
        /// NullReferenceException if right is null.
        /// </summary>
        public void Update(UnitTestBenchmark right)
        {

            this.UnitTestNumber = right.UnitTestNumber;
            this.UseLargeIncrements = right.UseLargeIncrements;

            this.RequiredPoleID = right.RequiredPoleID;

            this.RequiredEmbedmentDepth = right.RequiredEmbedmentDepth;

            Ultimate_GL_DeflectionResult = right.Ultimate_GL_DeflectionResult;
            Ultimate_GL_RotationResult = right.Ultimate_GL_RotationResult;
            Serv_GL_DeflectionResult = right.Serv_GL_DeflectionResult;
            Serv_GL_RotationResult = right.Serv_GL_RotationResult;
            Perm_GL_DeflectionResult = right.Perm_GL_DeflectionResult;
            Perm_GL_RotationResult = right.Perm_GL_RotationResult;


            this.CalculationsDate = right.CalculationsDate;
            this.UserID = right.UserID;

            this.CalculatorVersion = right.CalculatorVersion;
        }


    }


}
