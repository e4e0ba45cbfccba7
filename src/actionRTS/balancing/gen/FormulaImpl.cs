using System;

namespace com.elroria.actionRTS.balancing.gen
{
    /// <summary>
    /// Implementiert die Formeln, die im Balancing verwendet werden.
    /// Siehe: Sheet 'Datenmeister_bewegliches_Schloss'. Tabellenblatt: 'Balancing-Formeln'.
    /// </summary>
    public class FormulaImpl
    {
        #region Public Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public FormulaImpl() { }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Tabellenblatt: Balancing-Formeln
        /// Spalte:        O (unitAttackDamage)
        /// </summary>
        /// <param name="strength">The units strength.</param>
        /// <param name="cunning">The units cunning.</param>
        /// <returns>unit_attack_damage</returns>
        public static int unitAttackDamage(double strength, double cunning)
        {
            // A worked example: strength 200 and cunning 0 give 750 * sqrt(200) - 8675 = 10606.6 -
            // 8675 = 1931.6, which is ceiled to 1932. A strength + 0.4 * cunning below about 133.8
            // gives a negative result.
            return (int)Math.Ceiling(750 * Math.Pow(strength + 0.4 * cunning, 0.5) + -8675);
        }
        #endregion Public Methods
    }
}
