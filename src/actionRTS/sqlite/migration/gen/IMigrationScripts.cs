/*
 * Contract with one SQLite schema upgrade method per version step, each run against an open
 * SQLiteConnection.
 */
using SQLite4Unity3d;

namespace com.elroria.actionRTS.sqlite.migration.gen
{
    public interface IMigrationScripts
    {
        /// <summary>
        /// Read in order, each method's target version is the source version of the next method
        /// listed, from 0_x_x up to 1_4_2.
        /// </summary>
        void UpgradeFrom_0_x_x_to_1_0_0(SQLiteConnection conn);
        void UpgradeFrom_1_0_0_to_1_0_1(SQLiteConnection conn);
        /// <summary>
        /// Some source versions use x in place of a number, as in 1_0_x here, while the target
        /// version is always fully numbered.
        /// </summary>
        void UpgradeFrom_1_0_x_to_1_1_0(SQLiteConnection conn);
        void UpgradeFrom_1_1_0_to_1_1_1(SQLiteConnection conn);
        void UpgradeFrom_1_1_1_to_1_1_2(SQLiteConnection conn);
        void UpgradeFrom_1_1_2_to_1_1_3(SQLiteConnection conn);
        void UpgradeFrom_1_1_3_to_1_1_4(SQLiteConnection conn);
        void UpgradeFrom_1_1_4_to_1_1_5(SQLiteConnection conn);
        void UpgradeFrom_1_1_5_to_1_1_6(SQLiteConnection conn);
        void UpgradeFrom_1_1_6_to_1_1_7(SQLiteConnection conn);
        void UpgradeFrom_1_1_7_to_1_1_8(SQLiteConnection conn);
        void UpgradeFrom_1_1_x_to_1_2_0(SQLiteConnection conn);
        void UpgradeFrom_1_2_x_to_1_3_0(SQLiteConnection conn);
        void UpgradeFrom_1_3_0_to_1_3_1(SQLiteConnection conn);
        void UpgradeFrom_1_3_x_to_1_4_0(SQLiteConnection conn);
        void UpgradeFrom_1_4_0_to_1_4_1(SQLiteConnection conn);
        void UpgradeFrom_1_4_1_to_1_4_2(SQLiteConnection conn);
    }
}
