/*
 * Computes the astronomical arguments and nodal corrections used to predict tides from harmonic
 * constituents. There are two routes. FHM_OrbConstants runs astroargs, nodalcorrections and calcE
 * over a 69-entry constituent table that initialiseconstituents must have filled beforehand.
 * SHM_OrbConstants works on its own from a year and day of year, and returns combined amplitude
 * factors and phases for the M2, S2, K1 and O1 groups through ref parameters. Both start from
 * fixed 1992 values, step them a whole year at a time, then add the days already passed in the
 * target year. Helpers such as within360, isaleapyear, degtorads, anglefromxy and components come
 * from clsNeptune.
 */
using System;
using System.Windows.Forms;

namespace PocketPlanner
{
	//-------------------------------------------------
	//	Class collecting methods for calculating Orbital Constants
	//------------------------------------------------
	internal class clsOrbitalConstants
	{		
	
	    // Computes the astronomic arguments for a given day and year.
		public void astroargs(int day, int month, int year, ref orbitalelements element)
        {
            // Fills element.s, h, p, N and pdash for the given date. The L values are the five
            // arguments in degrees at the start of 1992, and the F values are their changes per
            // day. The year loops move L to 1 January of the target year, and the day-of-year
            // offset then moves it to the date itself. Building the DateTime throws
            // ArgumentOutOfRangeException for a date that does not exist, so day, month and year
            // must be valid.
            int day_of_year; // e.g. 21/07/1992 would be 203
            int added_days;
            // Year the stepping loops have reached; it starts at the year the L values belong to.
            int counter = 1992;
            double L1 = 230.3;
            double L2 = 279.91;
            double L3 = 117.78;
            double L4 = 279.8;
            double L5 = 282.8;
            // Per-day rates in degrees, matching L1 to L5 in order. Over a 365-day year F1 alone
            // adds 13.17639648 * 365 = 4809.38 degrees.
            double F1 = 13.17639648; 
            double F2 = 0.98564736;
            double F3 = 0.11140352;
            double F4 = -0.05295376;
            double F5 = 0.00004708;


            // Used here only for its isaleapyear and within360 helpers.
            clsNeptune oNeptune = new clsNeptune();
            DateTime date = new DateTime(year, month, day, 0, 0, 0);
            day_of_year = date.DayOfYear;	
            // adjust right-hand values to desired year (@ 1992 above)
            // allow for leap year.

            if (year > 1992)
            {
                // Forward case: each pass adds the length of year counter and stops once counter
                // reaches year, so each year from 1992 to year - 1 is added once. For 1994 that is
                // 1992 (366 days), then 1993 (365 days).
                do
                {
                    if (oNeptune.isaleapyear(counter) == true)
                        added_days = 366;
                    else
                        added_days = 365;

                    // Each argument goes through within360 after every year rather than once at
                    // the end. Going to 1993, for example, L2 becomes 279.91 + 0.98564736 * 366 =
                    // 640.66 before within360.
                    L1 = oNeptune.within360((F1 * added_days) + L1);
                    L2 = oNeptune.within360((F2 * added_days) + L2);
                    L3 = oNeptune.within360((F3 * added_days) + L3);
                    L4 = oNeptune.within360((F4 * added_days) + L4);
                    L5 = oNeptune.within360((F5 * added_days) + L5);

                    counter++;
                }
                while (counter < year);
            }

            else
            {
                // A year equal to 1992 falls through both branches and keeps the 1992 values.
                if (year < 1992)
                {
                    // The backward case starts with 1991, because moving back from 1 January 1992
                    // removes the year just before it, not 1992 itself.
                    counter--;
                    // The loop runs while counter is at least year. For 1990 it subtracts 1991 and
                    // then 1990, and stops with counter at 1989.
                    do
                    {
                        if (oNeptune.isaleapyear(counter) == true)
                            added_days = 366;
                        else
                            added_days = 365;
                        
                        // Same rates as the forward loop, subtracted, with within360 applied on
                        // each pass.
                        L1 = oNeptune.within360(L1 - (F1 * added_days));
                        L2 = oNeptune.within360(L2 - (F2 * added_days));
                        L3 = oNeptune.within360(L3 - (F3 * added_days));
                        L4 = oNeptune.within360(L4 - (F4 * added_days));
                        L5 = oNeptune.within360(L5 - (F5 * added_days));
                        counter--;
                    }
                    while (counter > (year - 1));
                }
            }

            /* Adjust for day of the year. */
            F1 = L1 + ((day_of_year - 1) * F1);
            // F1 to F5 are reused here to hold each argument at the date: the 1 January value plus
            // the rate times the days already passed. For 21/07/1992 (day 203), s is 230.3 + 202 *
            // 13.17639648 = 2891.93 before within360.
            element.s = oNeptune.within360(F1);
            F2 = L2 + ((day_of_year - 1) * F2);
            element.h = oNeptune.within360(F2);
            F3 = L3 + ( (day_of_year - 1) * F3);
            element.p = oNeptune.within360(F3);
            F4 = L4 + ((day_of_year - 1) * F4);
            // N's rate is negative, so this argument moves backwards through the year.
            element.N = oNeptune.within360(F4);	
            F5 = L5 + ((day_of_year - 1) * F5);
            // pdash moves only about 0.00004708 * 365 = 0.017 degrees in a year.
            element.pdash = oNeptune.within360(F5);

        }

        //------------------------------------------------------------------
		// Computes E in accordance with IOS formulation
		//------------------------------------------------------------------
		public double calcE(ref tide_constituent constituent, ref orbitalelements orbelements)
		{
			// Builds the equilibrium argument E in degrees from the constituent's seven-digit xdo
			// code and the five arguments in orbelements, which astroargs must have filled. The
			// first digit multiplies h - s. Digits two to six are offset by 5, so '5' means zero
			// and '0' to '9' give -5 to 4, and they multiply s, h, p, N and pdash. The seventh,
			// offset the same way, counts quarter turns of 90 degrees.
			double E = 0.0;
			
			// Temporary alternative to sign.
			double tempnum1;
			// xdo must hold at least seven digit characters. A shorter string makes Substring
			// throw ArgumentOutOfRangeException, and a non-digit makes double.Parse throw
			// FormatException.
			string xdo = constituent.xdo;

			// xdo(1,1) = ILUNGT
			string temp = xdo.Substring(0,1);
			tempnum1 = double.Parse(temp);
			// Unlike the others, the first digit is not offset by 5. For K1 (xdo 1655556) the
			// digits give (h - s) + s + 90 = h + 90.
			E = tempnum1 * (orbelements.h - orbelements.s);


			// xdo(2,1) = ISUNGT
			temp = xdo.Substring(1,1);
			tempnum1 = double.Parse(temp) - 5;
			E = E + (tempnum1 * orbelements.s);

			// xdo(3,1) = IHELGT
			temp = xdo.Substring(2,1);
			tempnum1 = double.Parse(temp) - 5;
			E = E + (tempnum1 * orbelements.h);

			// xdo(4,1) = IP1GT
			temp = xdo.Substring(3,1);
			tempnum1 = double.Parse(temp) - 5;
			E = E + (tempnum1 * orbelements.p);

			// xdo(5,1) = IOMGT
			temp = xdo.Substring(4,1);
			tempnum1 = double.Parse(temp) - 5;
			E = E + (tempnum1 * orbelements.N);

			// xdo(6,1) = IP90GT
			temp = xdo.Substring(5,1);
			tempnum1 = double.Parse(temp) - 5;
			E = E + (tempnum1 * orbelements.pdash);

			// xdo(7,1) = IST3GT
			temp = xdo.Substring(6,1);
			tempnum1 = double.Parse(temp) - 5;
			// For O1 (xdo 1455554) the seventh digit 4 gives -90, so E = (h - s) - s - 90 = h - 2s
			// - 90 before dg and u are added.
			E = E + (tempnum1 * 90);
			
			// Add the nodal phase argument u and the doodson phase
			// argument dg.
			E = E + constituent.dg + constituent.u;

			// Only values above 360 are reduced, by one full turn per pass; values at or below
			// 360, including negative ones, pass unchanged.
			while (E > 360)
				E -= 360;

			// The result is written back into the caller's constituent through ref as well as
			// returned, which is why FHM_OrbConstants can ignore the return value.
			constituent.E = E;

			return E;

		}
        //-------------------------------------------------------
        // Initialises the constituents, in order, with all their components.
        //-------------------------------------------------------
        public void initialiseconstituents(ref tide_constituent[] t_con)
        {
            // Fills entries 0 to 68 of t_con, so the array needs at least 69 elements or an
            // IndexOutOfRangeException is thrown. Each species group first gets u = 0, f = 1, dg =
            // 0 and E = 0, then each entry gets its name, xdo code and speed. nodalcorrections and
            // calcE find constituents only by these positions, so any reordering or insertion must
            // be matched there.
            int counter = 0;


            // FIRST ARE THE 7 NON-PERIODIC COMPONENTS
            // Note that their species must be "LT" - long term.
            for (counter = 0; counter < 7; counter++)
            {
                // The long-term group covers indices 0 to 6.
                t_con[counter].species = "LT";
                t_con[counter].u = 0.0;
                t_con[counter].f = 1.0;
                t_con[counter].dg = 0.0;
                t_con[counter].E = 0.0;

            }
            // Z00 and Z0 get a name and xdo but no speed; their speed stays whatever the array
            // held before.
            t_con[0].Name = "Z00";
            // xdo 0555555 makes every calcE term zero, so E for these entries is only dg + u,
            // which stays 0.
            t_con[0].xdo = "0555555";
            t_con[1].Name = "Z0";
            t_con[1].xdo = "0555555";
            t_con[2].Name = "Sa";
            t_con[2].xdo = "0565555";
            t_con[2].speed = 0.0410686;
            t_con[3].Name = "Ssa";
            t_con[3].xdo = "0575555";
            t_con[3].speed = 0.0821373;
            t_con[4].Name = "Mm";
            t_con[4].xdo = "0654555";
            t_con[4].speed = 0.5443747;
            t_con[5].Name = "MSf";
            t_con[5].xdo = "0735555";
            t_con[5].speed = 1.0158958;
            t_con[6].Name = "Mf";
            t_con[6].xdo = "0755555";
            t_con[6].speed = 1.0980331;

            // * first diurnal constituents

            for (counter = 7; counter < 21; counter++)
            {
                // The diurnal group covers indices 7 to 20.
                t_con[counter].species = "D";
                t_con[counter].u = 0.0;
                t_con[counter].f = 1.0;
                t_con[counter].dg = 0.0;
                t_con[counter].E = 0.0;
            }

            t_con[7].Name = "Q1";
            t_con[7].xdo = "1356554";
            t_con[7].speed = 13.3986609;
            t_con[8].Name = "ro1";
            t_con[8].xdo = "1374554";
            t_con[8].speed = 13.4715145;
            t_con[9].Name = "O1";
            // O1 at index 9 is read by nodalcorrections as the base for several compound
            // constituents.
            t_con[9].xdo = "1455554";
            t_con[9].speed = 13.9430356;
            t_con[10].Name = "MP1";
            // MP1 and M1 share the same xdo and speed. They differ only in their nodal
            // corrections: MP1 copies O1, and M1 gets its own computed values.
            t_con[10].xdo = "1555556";
            t_con[10].speed = 14.0251729;
            t_con[11].Name = "M1";
            t_con[11].xdo = "1555556";
            t_con[11].speed = 14.0251729;
            t_con[12].Name = "zeta1";
            t_con[12].xdo = "1574556";
            t_con[12].speed = 14.56955;
            t_con[13].Name = "pi1";
            t_con[13].xdo = "1625564";
            t_con[13].speed = 14.9178647;
            t_con[14].Name = "P1";
            t_con[14].xdo = "1635554";
            t_con[14].speed = 14.9589314;
            t_con[15].Name = "S1";
            t_con[15].xdo = "1645557";
            // S1's speed is exactly 15; S2 at index 37 is exactly twice that.
            t_con[15].speed = 15;
            t_con[16].Name = "K1";
            t_con[16].xdo = "1655556";
            t_con[16].speed = 15.0410686;
            t_con[17].Name = "psi1";
            t_con[17].xdo = "1665546";
            t_con[17].speed = 15.0821353;
            t_con[18].Name = "phi1";
            t_con[18].xdo = "1675556";
            t_con[18].speed = 15.1232059;
            t_con[19].Name = "theta1";
            t_con[19].xdo = "1736556";
            t_con[19].speed = 15.5125897;
            t_con[20].Name = "J1";
            t_con[20].xdo = "1754556";
            t_con[20].speed = 15.5854433;

            // * then Semi diurnal constituents

            for (counter = 21; counter < 40; counter++)
            {
                // The semi-diurnal group covers indices 21 to 39; dg is overridden for a few of
                // these entries below.
                t_con[counter].species = "SD";
                t_con[counter].u = 0.0;
                t_con[counter].f = 1.0;
                t_con[counter].dg = 0.0;
                t_con[counter].E = 0.0;
            }
            t_con[21].Name = "2MK2";
            t_con[21].xdo = "2355555";
            t_con[21].speed = 27.8860711;
            t_con[22].Name = "2N2";
            t_con[22].xdo = "2357555";
            t_con[22].speed = 27.8953548;
            // calcE adds a nonzero dg straight into E. Here and for u2 it is -30, for N2 and nu2
            // -15, and for lambda2 and L2 +15.
            t_con[22].dg = -30.0;
            t_con[23].Name = "u2";
            t_con[23].xdo = "2375555";
            t_con[23].speed = 27.9682084;
            t_con[23].dg = -30.0;
            t_con[24].Name = "SNK2";
            t_con[24].xdo = "2436555";
            t_con[24].speed = 28.3575922;
            t_con[25].Name = "NA2";
            t_con[25].xdo = "2446565";
            t_con[25].speed = 28.3986609;
            t_con[26].Name = "N2";
            t_con[26].xdo = "2456555";
            t_con[26].speed = 28.4397295;
            t_con[26].dg = -15.0;
            t_con[27].Name = "nu2";
            t_con[27].xdo = "2474555";
            t_con[27].speed = 28.5125831;
            t_con[27].dg = -15.0;
            t_con[28].Name = "OP2";
            t_con[28].xdo = "2535557";
            t_con[28].speed = 28.9019669;
            t_con[29].Name = "MA2";
            t_con[29].xdo = "2545555";
            t_con[29].speed = 28.9430356;
            t_con[30].Name = "M2";
            // M2 at index 30 is the main base of the nodal corrections, and many compound entries
            // copy or combine its u and f.
            t_con[30].xdo = "2555555";
            t_con[30].speed = 28.9841042;
            t_con[31].Name = "MB2";
            t_con[31].xdo = "2565555";
            t_con[31].speed = 29.0251728;
            t_con[32].Name = "MKS2";
            t_con[32].xdo = "2575555";
            t_con[32].speed = 29.0662415;
            t_con[33].Name = "lambda2";
            t_con[33].xdo = "2636557";
            t_con[33].speed = 29.4556253;
            t_con[33].dg = 15.0;
            t_con[34].Name = "L2";
            t_con[34].xdo = "2654557";
            t_con[34].speed = 29.5284789;
            t_con[34].dg = 15.0;
            t_con[35].Name = "2Sk2";
            t_con[35].xdo = "2715555";
            t_con[35].speed = 29.9178627;
            t_con[36].Name = "T2";
            t_con[36].xdo = "2725563";
            t_con[36].speed = 29.9589333;
            t_con[37].Name = "S2";
            t_con[37].xdo = "2735555";
            t_con[37].speed = 30;
            t_con[38].Name = "R2";
            t_con[38].xdo = "2745547";
            t_con[38].speed = 30.0410667;
            t_con[39].Name = "K2";
            // K2 at index 39 is the other semi-diurnal base read by nodalcorrections.
            t_con[39].xdo = "2755555";
            t_con[39].speed = 30.0821373;


            // * Then 3rd diurnal constituents
            for (counter = 40; counter < 47; counter++)
            {
                // The third-diurnal group covers indices 40 to 46.
                t_con[counter].species = "3D";
                t_con[counter].u = 0.0;
                t_con[counter].f = 1.0;
                t_con[counter].dg = 0.0;
                t_con[counter].E = 0.0;
            }
            t_con[40].Name = "MQ3";
            t_con[40].xdo = "3356554";
            t_con[40].speed = 42.3827651;
            t_con[41].Name = "MO3";
            t_con[41].xdo = "3455554";
            t_con[41].speed = 42.9271398;
            t_con[42].Name = "2MP3";
            t_con[42].xdo = "3475556";
            t_con[42].speed = 43.0092770;
            t_con[43].Name = "M3";
            t_con[43].xdo = "3555557";
            t_con[43].speed = 43.4761563;
            t_con[44].Name = "MP3";
            t_con[44].xdo = "3635554";
            t_con[44].speed = 43.9430400;
            t_con[45].Name = "MK3";
            t_con[45].xdo = "3655556";
            t_con[45].speed = 44.0251729;
            t_con[46].Name = "2MQ3";
            t_con[46].xdo = "3754556";
            t_con[46].speed = 44.5695475;


            // Then 4th diurnal constituents
            for (counter = 47; counter < 58; counter++)
            {
                // The fourth-diurnal group covers indices 47 to 57.
                t_con[counter].species = "4D";
                t_con[counter].u = 0.0;
                t_con[counter].f = 1.0;
                t_con[counter].dg = 0.0;
                t_con[counter].E = 0.0;
            }
            t_con[47].Name = "3MK4";
            t_con[47].xdo = "4355555";
            t_con[47].speed = 56.8701754;
            t_con[48].Name = "3MS4";
            t_con[48].xdo = "4375555";
            t_con[48].speed = 56.9523127;
            t_con[49].Name = "MN4";
            t_con[49].xdo = "4456555";
            t_con[49].speed = 57.4238337;
            t_con[50].Name = "Mnu4";
            t_con[50].xdo = "4474555";
            t_con[50].speed = 57.4966873;
            t_con[51].Name = "2MSK4";
            t_con[51].xdo = "4535555";
            t_con[51].speed = 57.8860711;
            t_con[52].Name = "M4";
            t_con[52].xdo = "4555555";
            t_con[52].speed = 57.9682084;
            t_con[53].Name = "2MKS4";
            t_con[53].xdo = "4575555";
            t_con[53].speed = 58.0503500;
            t_con[54].Name = "SN4";
            t_con[54].xdo = "4636555";
            t_con[54].speed = 58.4397295;
            t_con[55].Name = "3MN4";
            t_con[55].xdo = "4654555";
            t_con[55].speed = 58.512583;
            t_con[56].Name = "MS4";
            t_con[56].xdo = "4735555";
            t_con[56].speed = 58.9841042;
            t_con[57].Name = "MK4";
            t_con[57].xdo = "4755555";
            t_con[57].speed = 59.0662415;
            
            // Finally 6th diurnal constituents
            for (counter = 58; counter < 69; counter++)
            {
                // The sixth-diurnal group covers indices 58 to 68; index 68 is the last entry
                // FHM_OrbConstants passes to calcE.
                t_con[counter].species = "6D";
                t_con[counter].u = 0.0;
                t_con[counter].f = 1.0;
                t_con[counter].dg = 0.0;
                t_con[counter].E = 0.0;
            }
            t_con[58].Name ="4MK6";
            t_con[58].xdo = "6355555";
            t_con[58].speed = 85.8542795;
            t_con[59].Name = "4MS6";
            t_con[59].xdo = "6375555";
            t_con[59].speed = 85.9364168;
            t_con[60].Name = "2MSNK6";
            t_con[60].xdo = "6436555";
            t_con[60].speed = 86.3258006;
            t_con[61].Name = "2MN6";
            t_con[61].xdo = "6456555";
            t_con[61].speed = 86.407938;
            t_con[62].Name = "2Mnu6";
            t_con[62].xdo = "6474555";
            t_con[62].speed = 86.4807915;
            t_con[63].Name = "3MSK6";
            t_con[63].xdo = "6535555";
            t_con[63].speed = 86.8701754;
            t_con[64].Name = "M6";
            t_con[64].xdo = "6555555";
            t_con[64].speed = 86.9523127;
            t_con[65].Name = "MSN6";
            t_con[65].xdo = "6636555";
            t_con[65].speed = 87.4238337;
            t_con[66].Name = "4MN6";
            t_con[66].xdo = "6654555";
            t_con[66].speed = 87.4966873;
            t_con[67].Name = "2MS6";
            t_con[67].xdo = "6735555";
            t_con[67].speed = 87.9682084;
            t_con[68].Name = "2MK6";
            t_con[68].xdo = "6755555";
            t_con[68].speed = 88.0503457;

        }
        //----------------------------------------------------------------
        // Calculates orbital constants to be used for this instance.
        // revised 13/1/2005
        //----------------------------------------------------------------
        public void SHM_OrbConstants(int y, int d, ref double m2a, ref double m2f,
                                            ref double s2a, ref double s2f,
                                            ref double k1a, ref double k1f,
                                            ref double o1a, ref double o1f)
        {
            // Standalone route for a year y and a day of year d, where d = 1 is 1 January. It
            // recomputes astroargs' five arguments with rates rounded to six decimals, then sums
            // each main constituent with its neighbours: each term's argument and relative
            // amplitude go through components, and the pieces are added. The length of each sum
            // becomes the amplitude factor (m2f, s2f, k1f, o1f), and 360 minus its direction
            // becomes the phase (m2a, s2a, k1a, o1a). No constituent array is read or written.
            int i;
            int yeardays;
            // The loops step this to y, so it no longer holds 1992 after them.
            int referenceyear = 1992;

            // s, h, p, N and pdash at the start of 1992, the same values as L1 to L5 in astroargs.
            double s = 230.3;
            double h = 279.91;
            double p = 117.78;
            double N = 279.8;
            double pdash = 282.8;
            // Per-day rates. F1 to F5 are later overwritten with the arguments at day d, which is
            // why the day step writes the rates again as literals.
            double F1 = 13.176396;
            double F2 = 0.985647;
            double F3 = 0.111404;
            double F4 = -0.052954;
            double F5 = 4.7e-5;

            // Index 0 is never used; entries 1 to 7 hold the pieces of up to seven terms.
            double[] us = new double[8];
            double[] vs = new double[8];
            double usum;
            double vsum;
            double angle;

            double pos1a, pos2a;
            double r21, r22, r23;
            double F6, F7, F8;
            // Passed by ref to anglefromxy with F6 and F7, then treated as degrees by going
            // through degtorads before Math.Sin.
            double F9 = 0.0;

            double uM2, uO1, uK1, uJ1, uK2;
            double fM2, fO1, fK1, fJ1, fK2;

            double arg1, arg2, arg3, arg4, arg5, arg6, arg7;
            double amp1, amp2, amp3, amp4, amp5, amp6, amp7;

            clsNeptune poseidon = new clsNeptune();

			// Compute the current value of the astronomic arguments
			// for the given year.
			if (y > referenceyear) {
				// Adds each whole year from 1992 up to y - 1, as in astroargs; a y equal to 1992
				// skips both loops.
				do {

					//Determine whether it's a leap year
					if (poseidon.isaleapyear(referenceyear) == true)
						yeardays = 366;
					else
						yeardays = 365;

					s = poseidon.within360(F1 * yeardays + s);
					h = poseidon.within360(F2 * yeardays + h);
					p = poseidon.within360(F3 * yeardays + p);
					N = poseidon.within360(F4 * yeardays + N);
					pdash = poseidon.within360(F5 * yeardays + pdash);

					referenceyear++;
				} while (referenceyear < y);
			}

			else if (y < referenceyear) {
				// Starts from 1991 and subtracts each year down to and including y.
				referenceyear--;
				do {
					//Determine whether it's a leap year
					if (poseidon.isaleapyear(referenceyear) == true)
						yeardays = 366;
					else
						yeardays = 365;

					s = poseidon.within360(s - F1 * yeardays);
					h = poseidon.within360(h - F2 * yeardays);
					p = poseidon.within360(p - F3 * yeardays);
					N = poseidon.within360(N - F4 * yeardays);
					pdash = poseidon.within360(pdash - F5 * yeardays);
					referenceyear--;
				} while (referenceyear > y - 1);
			}

			// Now compute the astronomical arguments for the current day.
			F1 = s + (d - 1) * 13.176396;
			// Uses d - 1 because the values above are for the start of day 1. For d = 32 (1
			// February), s gains 31 * 13.176396 = 408.47 degrees.
			F2 = h + (d - 1) * 0.985647;
			F3 = p + (d - 1) * 0.111404;
			F4 = N + (d - 1) * -0.052954;
			F5 = pdash + (d - 1) * 4.7e-5;

			// Ensure that all values are within range 0-360 degrees.
			F1 = poseidon.within360(F1);
			F2 = poseidon.within360(F2);
			F3 = poseidon.within360(F3);
			F4 = poseidon.within360(F4);
			F5 = poseidon.within360(F5);

			// Multiples of the node.
			pos1a = 2 * F4;
			// 2N and 3N, the node multiples used in the nodal u and f formulas below.
			pos2a = 3 * F4;
			pos1a = poseidon.within360(pos1a);
			pos2a = poseidon.within360(pos2a);

			r21 = 2 * F3;
			// 2p, 2p - N and 2p - 2N feed the sine and cosine sums F6 and F7.
			r22 = 2 * F3 - F4;
			r23 = 2 * F3 - 2 * F4;

			r21 = poseidon.within360(r21);
			r22 = poseidon.within360(r22);
			r23 = poseidon.within360(r23);

			// Convert into radians
			r21 = poseidon.degtorads(r21);
			r22 = poseidon.degtorads(r22);
			r23 = poseidon.degtorads(r23);
			pos1a = poseidon.degtorads(pos1a);
			pos2a = poseidon.degtorads(pos2a);
			// From here F4 holds N in radians. The argument formulas further down use only F1, F2,
			// F3 and F5, which stay in degrees.
			F4 = poseidon.degtorads(F4);

			// F6 and F7 are sine and cosine sums over the perigee terms and N. F8 divides F6 by
			// the sine of F9 and scales the seventh M2 term. The same coefficients, with 0.25 in
			// place of 0.2505, build Y1 and X1 for L2 in nodalcorrections.
			F6 = -0.25 * Math.Sin(r21)
			    - 0.1102 * Math.Sin(r22)
			    - 0.0156 * Math.Sin(r23) 
			    - 0.037 * Math.Sin(F4);

			F7 = 1 - 0.25 * Math.Cos(r21)
				- 0.1102 * Math.Cos(r22)
			    - 0.0156 * Math.Cos(r23) 
			    - 0.037 * Math.Cos(F4);

			poseidon.anglefromxy(F6, F7, ref F9);

			F8 = F6 / Math.Sin(poseidon.degtorads(F9));

			// Nodal phase corrections u.
			uM2 = -2.14 * Math.Sin(F4);
			// Nodal phase corrections in degrees, with the same formulas nodalcorrections uses for
			// O1, K1, J1 and K2. At N = 0 every one of them is 0.
			uO1 = 10.8 * Math.Sin(F4) - 1.34 * Math.Sin(pos1a) + 0.19 * Math.Sin(pos2a);
			uK1 = -8.86 * Math.Sin(F4) + 0.68 * Math.Sin(pos1a) - 0.07 * Math.Sin(pos2a);
			uJ1 = -12.94 * Math.Sin(F4) + 1.34 * Math.Sin(pos1a) - 0.19 * Math.Sin(pos2a);
			uK2 = -17.74 * Math.Sin(F4) + 0.68 * Math.Sin(pos1a) - 0.04 * Math.Sin(pos2a);

			// Nodal amplitude factors f.
			fO1 = 1.0089 + 0.1871 * Math.Cos(F4) - 0.0147 * Math.Cos(pos1a) + 0.0014 * Math.Cos(pos2a);
			fK1 = 1.006 + 0.115 * Math.Cos(F4) - 0.0088 * Math.Cos(pos1a) + 0.0006 * Math.Cos(pos2a);
			fJ1 = 1.0129 + 0.1676 * Math.Cos(F4) - 0.017 * Math.Cos(pos1a) + 0.0016 * Math.Cos(pos2a);
			// At N = 0 this gives fM2 = 1.0004 - 0.0373 + 0.0002 = 0.9633; fK2 below gives 1.0246
			// + 0.2863 + 0.0083 - 0.0015 = 1.3177.
			fM2 = 1.0004 - 0.0373 * Math.Cos(F4) + 0.0002 * Math.Cos(pos1a);
			fK2 = 1.0246 + 0.2863 * Math.Cos(F4) + 0.0083 * Math.Cos(pos1a) - 0.0015 * Math.Cos(pos2a);

			//----------------------------------------------------------
			// M2 and its neighbouring semi-diurnal constituents
			arg1 = 2 * F2 - 4 * F1 + 2 * F3 + 30 + uM2;
			// Each argument combines F1 (s), F2 (h) and F3 (p) in degrees with fixed offsets. arg5
			// = 2h - 2s + uM2 is M2 itself, matching calcE for xdo 2555555, and arg7 uses F9
			// instead of uM2.
			arg1 = poseidon.within360(arg1);
			arg2 = 4 * F2 - 4 * F1 + 30 + uM2;
			arg2 = poseidon.within360(arg2);
			arg3 = 2 * F2 - 3 * F1 + F3 + 15 + uM2;
			arg3 = poseidon.within360(arg3);
			arg4 = 4 * F2 - 3 * F1 - F3 + 15 + uM2;
			arg4 = poseidon.within360(arg4);
			arg5 = 2 * F2 - 2 * F1 + uM2;
			arg5 = poseidon.within360(arg5);
			arg6 = -F1 + F3 + 180 - 15 + uM2;
			arg6 = poseidon.within360(arg6);
			arg7 = 2 * F2 - F1 - F3 + 180 - 15 + F9;
			arg7 = poseidon.within360(arg7);

			// Clears entries 1 to 6; entry 7 is still 0 from the array's creation, and components
			// fills all seven next.
			for (i = 1; i < 7; i++) {
				vs[i] = 0.0;
				us[i] = 0.0;
			}

			// Amplitudes relative to M2: amp5 = fM2 is M2 itself at full weight, the others are
			// small fractions of fM2, and amp7 scales F8 instead.
			amp1 = fM2 * 0.02534;
			amp2 = fM2 * 0.03057;
			amp3 = fM2 * 0.19146;
			amp4 = fM2 * 0.03636;
			amp5 = fM2;
			amp6 = fM2 * 0.00738;
			amp7 = F8 * 0.02827;

			// Each call takes one term's argument and amplitude and writes its two components into
			// us[i] and vs[i].
			poseidon.components(ref arg1, ref amp1, ref us[1], ref vs[1]);
			poseidon.components(ref arg2, ref amp2, ref us[2], ref vs[2]);
			poseidon.components(ref arg3, ref amp3, ref us[3], ref vs[3]);
			poseidon.components(ref arg4, ref amp4, ref us[4], ref vs[4]);
			poseidon.components(ref arg5, ref amp5, ref us[5], ref vs[5]);
			poseidon.components(ref arg6, ref amp6, ref us[6], ref vs[6]);
			poseidon.components(ref arg7, ref amp7, ref us[7], ref vs[7]);

			usum = 0.0;
			vsum = 0.0;
			for (i = 1; i < 8; i++) {
				usum += us[i];
				vsum += vs[i];
			}

			// The group's amplitude factor is the length of the summed vector; for example, usum =
			// 0.6 and vsum = 0.8 give m2f = 1.0.
			m2f = Math.Sqrt(usum * usum + vsum * vsum);
			angle = 0.0;
			poseidon.anglefromxy(usum, vsum, ref angle);
			// The direction from anglefromxy is replaced by 360 minus it before within360, so the
			// phase runs the opposite way round.
			angle = 360 - angle;
			m2a = poseidon.within360(angle);

			//----------------------------------------------------------
			// S2 with its neighbours
			arg2 = 0.0;
			arg1 = -F2 + F5;
			arg1 = poseidon.within360(arg1);
			arg3 = 2 * F2 + uK2;
			arg3 = poseidon.within360(arg3);

			for (i = 1; i < 8; i++) {
				us[i] = 0.0;
				vs[i] = 0.0;
			}

			amp1 = 0.05861;
			amp2 = 1.0;
			// fK2 is scaled in place to K2's size relative to S2 and passed as the amplitude; its
			// plain nodal value is not read after this.
			fK2 = fK2 * 0.27215;

			poseidon.components(ref arg1, ref amp1, ref us[1], ref vs[1]);
			poseidon.components(ref arg2, ref amp2, ref us[2], ref vs[2]);
			poseidon.components(ref arg3, ref fK2, ref us[3], ref vs[3]);

			usum = 0.0;
			vsum = 0.0;
			// Only the three S2 terms are summed; entries 4 to 7 were cleared above.
			for (i = 1; i < 4; i++) {
				usum += us[i];
				vsum += vs[i];
			}

			s2f = Math.Sqrt(usum * usum + vsum * vsum);
			poseidon.anglefromxy(usum, vsum, ref angle);
			angle = 360 - angle;
			angle = poseidon.within360(angle);
			s2a = angle;

			//----------------------------------------------------------
			// K1 with its neighbours
			arg1 = -2 * F2 + F5 - 90;
			arg1 = poseidon.within360(arg1);
			arg2 = -F2 - 90;
			arg2 = poseidon.within360(arg2);
			arg3 = F2 + 90 + uK1;
			arg3 = poseidon.within360(arg3);
			arg4 = 3 * F2 + 90;
			arg4 = poseidon.within360(arg4);
			arg5 = F2 + F1 - F3 + 90 + uJ1;
			arg5 = poseidon.within360(arg5);

			for (i = 1; i < 8; i++) {
				us[i] = 0.0;
				vs[i] = 0.0;
			}

			// amp3 is not set here because K1's own term takes fK1 directly; fJ1 is scaled in
			// place to J1's size relative to K1.
			amp1 = 0.01939;
			amp2 = 0.33093;
			amp4 = 0.01424;
			fJ1 = fJ1 * 0.05591;

			poseidon.components(ref arg1, ref amp1, ref us[1], ref vs[1]);
			poseidon.components(ref arg2, ref amp2, ref us[2], ref vs[2]);
			poseidon.components(ref arg3, ref fK1, ref us[3], ref vs[3]);
			poseidon.components(ref arg4, ref amp4, ref us[4], ref vs[4]);
			poseidon.components(ref arg5, ref fJ1, ref us[5], ref vs[5]);

			usum = 0.0;
			vsum = 0.0;
			// Sums the five K1 terms.
			for (i = 1; i < 6; i++) {
				usum += us[i];
				vsum += vs[i];
			}

			k1f = Math.Sqrt(usum * usum + vsum * vsum);
			poseidon.anglefromxy(usum, vsum, ref angle);
			angle = 360 - angle;
			angle = poseidon.within360(angle);
			k1a = angle;

			//----------------------------------------------------------
			// O1 with its neighbours
			arg1 = F2 - 4 * F1 + 2 * F3 - 90 + uO1;
			// O1 group: arg5 = h - 2s - 90 + uO1 is O1 itself, matching calcE for xdo 1455554, and
			// every term carries uO1.
			arg1 = poseidon.within360(arg1);
			arg2 = 3 * F2 - 4 * F1 - 90 + uO1;
			arg2 = poseidon.within360(arg2);
			arg3 = F2 - 3 * F1 + F3 - 90 + uO1;
			arg3 = poseidon.within360(arg3);
			arg4 = 3 * F2 - 3 * F1 - F3 - 90 + uO1;
			arg4 = poseidon.within360(arg4);
			arg5 = F2 - 2 * F1 - 90 + uO1;
			arg5 = poseidon.within360(arg5);

			for (i = 1; i < 8; i++) {
				us[i] = 0.0;
				vs[i] = 0.0;
			}

			// The four neighbours scale with fO1, and O1 itself uses fO1 at full weight.
			amp1 = fO1 * 0.02534;
			amp2 = fO1 * 0.03056;
			amp3 = fO1 * 0.1946;
			amp4 = fO1 * 0.03637;

			poseidon.components(ref arg1, ref amp1, ref us[1], ref vs[1]);
			poseidon.components(ref arg2, ref amp2, ref us[2], ref vs[2]);
			poseidon.components(ref arg3, ref amp3, ref us[3], ref vs[3]);
			poseidon.components(ref arg4, ref amp4, ref us[4], ref vs[4]);
			poseidon.components(ref arg5, ref fO1, ref us[5], ref vs[5]);

			usum = 0.0;
			vsum = 0.0;
			for (i = 1; i < 6; i++) {
				usum += us[i];
				vsum += vs[i];
			}

			// As in the other groups, the amplitude factor is the vector length and the phase is
			// 360 minus the direction.
			o1f = Math.Sqrt(usum * usum + vsum * vsum);
			poseidon.anglefromxy(usum, vsum, ref angle);
			angle = 360 - angle;
			o1a = poseidon.within360(angle);

		}

        //----------------------------------------------------------
		// Fast Harmonic Template 
		// New version of generate_constants
		//----------------------------------------------------------
		public void FHM_OrbConstants(int d, int m, int y,
										ref tide_constituent[] constituent,
           									ref orbitalelements orbelements)
		{
			// The order matters. astroargs fills orbelements for the date; nodalcorrections reads
			// its p and N to set u and f; calcE then reads all five arguments plus each
			// constituent's u and dg. The parameters arrive as d, m, y and go to astroargs in day,
			// month, year order. The array must already have been filled by
			// initialiseconstituents, since calcE relies on its xdo and dg.
			astroargs(d,m,y, ref orbelements);
		
			nodalcorrections(ref constituent, ref orbelements);
            // 69 is the size of the table initialiseconstituents builds; a shorter array throws
            // IndexOutOfRangeException.
            for (int n = 0; n < 69; n++)
			{
				calcE(ref constituent[n],ref orbelements);
			}
		}

	//----------------------------------------------------------
	// Computes the nodal corrections f and u for the astronomic arguments
	// supplied.
	//----------------------------------------------------------
	public void nodalcorrections(ref tide_constituent[] constituent, ref orbitalelements orbelements)
	{
	//Note: Derived mostly from Shureman.
		
		double X1, Y1;
		// Sets u in degrees and f for the constituents by fixed index, from p and N in
		// orbelements, so astroargs must have run first. Entries 0 to 3, 13 to 15, 17, 18, 25, 29,
		// 31 and 36 to 38 are never touched and keep the u = 0 and f = 1 from
		// initialiseconstituents. Main constituents get their own formulas; compound ones copy or
		// combine the M2, K2, O1, K1 and J1 values, which must be set before they are read.
		double angle1 = 0;
		double F, pos1a, pos2a, Pos1f, Pos2f, Pos3f;
		
		double omega = 0;
		double zeta = 0;

		double uM2, fM2;
		double uK2, fK2;
		double uO1, fO1;
		double uK1, fK1;
		double fM2sq, fM2cube, fM2four;
		double u2M2, u3M2, u4M2;

		clsNeptune poseidon = new clsNeptune();
    
		zeta = orbelements.p;  // lunar (mean) perigee.
		omega = orbelements.N; // longitude of the moon's ascending node.
    
		// The multiples 2N, 3N, 2p, 2p - N and 2p - 2N are formed and wrapped in degrees before
		// the conversion below.
		pos1a = poseidon.within360(2 * omega);
		pos2a = poseidon.within360(3 * omega);
		Pos1f = poseidon.within360(2 * zeta);
		Pos2f = poseidon.within360(2 * zeta - omega);
		Pos3f = poseidon.within360(2 * zeta - 2 * omega);
    
		// omega, zeta and the node multiples switch to radians here. Every Math.Sin or Math.Cos on
		// them below depends on this step.
		omega = poseidon.degtorads(omega);
		zeta = poseidon.degtorads(zeta);
		pos1a = poseidon.degtorads(pos1a);
		pos2a = poseidon.degtorads(pos2a);
		
		//Mm (4)
		constituent[4].u = 0.0;
		// Mm has u = 0 and an f that depends on N alone. At N = 0: 0.9137 - 0.03569 = 0.87801,
		// squared 0.77090, minus 1/3 gives 0.43757, divided by 0.5021 gives f = 0.8715.
		constituent[4].f = (((0.9137 - 0.03569 * Math.Cos(omega))) * ((0.9137 - 0.03569 * Math.Cos(omega))) - 0.333333333) / 0.5021;
    
		//M1 (11)
		Y1 = Math.Sin(zeta) + 0.2 * Math.Sin(zeta - omega);
		// For M1, Y1 is the sine sum and X1 is twice the cosine sum of p and p - N.
		X1 = 2 * (Math.Cos(zeta) + 0.2 * Math.Cos(zeta - omega));
		// The arguments go in as (Y1, X1), so angle1 comes back in radians, not degrees. It is
		// converted at the end.
		RadianFromxy(Y1, X1, ref angle1);
		constituent[11].u = angle1;
		// Dividing Y1 by the sine of its direction gives sqrt(Y1² + X1²) in every quadrant
		// RadianFromxy handles, as long as Y1 is not zero.
		constituent[11].f = Y1 / Math.Sin(angle1);
    
		// L2 (34)
		Pos1f = poseidon.degtorads(Pos1f);
		Pos2f = poseidon.degtorads(Pos2f);
		Pos3f = poseidon.degtorads(Pos3f);
    
		Y1 = -0.2505 * Math.Sin(Pos1f) - 0.1102 * Math.Sin(Pos2f) - 0.0156 * Math.Sin(Pos3f) - 0.037 * Math.Sin(omega);
		X1 = 1 - 0.2505 * Math.Cos(Pos1f) - 0.1102 * Math.Cos(Pos2f) - 0.0156 * Math.Cos(Pos3f) - 0.037 * Math.Cos(omega);
		RadianFromxy(Y1, X1, ref angle1);
		// L2 uses the same construction as M1 with 2p, 2p - N and 2p - 2N. angle1 is reused, which
		// is fine only because constituent[11] has already taken the M1 value.
		constituent[34].u = angle1;
		constituent[34].f = Y1 / Math.Sin(angle1);
                
		// Mf (6)
		constituent[6].u = -23.7 * Math.Sin(omega) + 2.7 * Math.Sin(pos1a) - 0.4 * Math.Sin(pos2a);
		// At N = 0, Mf gets u = 0 and f = 1.043 + 0.414 = 1.457.
		constituent[6].f = 1.043 + 0.414 * Math.Cos(omega);
    
		// O1 (9)
		constituent[9].u = 10.8 * Math.Sin(omega) - 1.34 * Math.Sin(pos1a) + 0.19 * Math.Sin(pos2a);
		constituent[9].f = 1.0089 + 0.1871 * Math.Cos(omega) - 0.0147 * Math.Cos(pos1a) + 0.0014 * Math.Cos(pos2a);
    
		// K1 (16)
		constituent[16].u = -8.86 * Math.Sin(omega) + 0.68 * Math.Sin(pos1a) - 0.07 * Math.Sin(pos2a);
		constituent[16].f = 1.0060 + 0.1150 * Math.Cos(omega) - 0.0088 * Math.Cos(pos1a) + 0.0006 * Math.Cos(pos2a);
    
		// J1 (20)
		constituent[20].u = -12.94 * Math.Sin(omega) + 1.34 * Math.Sin(pos1a) - 0.19 * Math.Sin(pos2a);
		constituent[20].f = 1.0129 + 0.1676 * Math.Cos(omega) - 0.0170 * Math.Cos(pos1a) + 0.0016 * Math.Cos(pos2a);
        
		// M2 (30)
		constituent[30].u = -2.14 * Math.Sin(omega);
		constituent[30].f = 1.0004 - 0.0373 * Math.Cos(omega) + 0.0002 * Math.Cos(pos1a);
    
		// K2 (39)
		constituent[39].u = -17.74 * Math.Sin(omega) + 0.68 * Math.Sin(pos1a) - 0.04 * Math.Sin(pos2a);
		constituent[39].f = 1.0246 + 0.2863 * Math.Cos(omega) + 0.0083 * Math.Cos(pos1a) - 0.0015 * Math.Cos(pos2a);
    
		// M3 (43)
		constituent[43].u = -3.21 * Math.Sin(omega);

		// Base values used by the compound constituents.
		uM2 = constituent[30].u;
		// These locals are read after the base constituents are set; moving a base formula below
		// this block would feed the array's earlier values into every compound entry.
		fM2 = constituent[30].f;
		uK2 = constituent[39].u;
		fK2 = constituent[39].f;
		uO1 = constituent[9].u;
		fO1 = constituent[9].f;
		uK1 = constituent[16].u;
		fK1 = constituent[16].f;

		// Powers and multiples of M2's factors shared by the compound entries below.
		fM2sq = fM2 * fM2;
		fM2cube = fM2 * fM2 * fM2;
		fM2four = fM2 * fM2 * fM2 * fM2;
		u2M2 = 2 * uM2;
		u3M2 = 3 * uM2;
		u4M2 = 4 * uM2;

		//MSf (5)
		constituent[5].u = -uM2;
		// MSf takes minus M2's phase correction and M2's factor.
		constituent[5].f = fM2;

		// Q1, ro1, MP1 (7, 8, 10)
		constituent[7].u = uO1;
		constituent[7].f = fO1;
		constituent[8].u = uO1;
		constituent[8].f = fO1;
		constituent[10].u = uO1;
		constituent[10].f = fO1;

		// zeta1, theta1 (12, 19)
		constituent[12].u = constituent[20].u;
		// zeta1 and theta1 copy J1, so J1 at index 20 must be set before these lines.
		constituent[12].f = constituent[20].f;
		constituent[19].u = constituent[20].u;
		constituent[19].f = constituent[20].f;

		// 2MK2 (21)
		constituent[21].u = u2M2 - uK2;
		// At N = 0 this gives u = 0 and f = 0.9633² * 1.3177 = 1.2228.
		constituent[21].f = fM2sq * fK2;

		// 2N2, u2 (22, 23)
		constituent[22].u = uM2;
		constituent[22].f = fM2;
		constituent[23].u = uM2;
		constituent[23].f = fM2;

		// SNK2 (24)
		constituent[24].u = uM2 - uK2;
		constituent[24].f = fM2 * fK2;

		// N2, nu2 (26, 27)
		constituent[26].u = uM2;
		constituent[26].f = fM2;
		constituent[27].u = uM2;
		constituent[27].f = fM2;

		// OP2 (28)
		constituent[28].u = uO1;
		constituent[28].f = fO1;

		// MKS2 (32)
		constituent[32].u = uM2 + uK2;
		constituent[32].f = fM2 * fK2;

		// lambda2 (33)
		constituent[33].u = uM2;
		constituent[33].f = fM2;

		// 2Sk2 (35)
		constituent[35].u = -uK2;
		constituent[35].f = fK2;

		// MQ3, MO3 (40, 41)
		constituent[40].u = uM2 + uO1;
		constituent[40].f = fM2 * fO1;
		constituent[41].u = uM2 + uO1;
		constituent[41].f = fM2 * fO1;

		// 2MP3 (42)
		constituent[42].u = 2 * uM2;
		constituent[42].f = fM2sq;

		// M3 (43)
		F = Math.Sqrt(fM2);
		// M3's f is fM2 to the power 1.5, formed as the square root cubed; at fM2 = 0.9633 that is
		// about 0.9455.
		constituent[43].f = F * F * F;

		// MP3 (44)
		constituent[44].u = uM2;
		constituent[44].f = fM2;

		// MK3 (45)
		constituent[45].u = uM2 + uK1;
		constituent[45].f = fM2 * fK1;

		// 2MQ3 (46)
		constituent[46].u = 2 * uM2 - uO1;
		constituent[46].f = fM2sq * fO1;

		// 3MK4 (47)
		constituent[47].u = u3M2 - uK2;
		constituent[47].f = fM2cube * fK2;

		// 3MS4 (48)
		constituent[48].u = u3M2;
		constituent[48].f = fM2cube;

		// MN4, Mnu4 (49, 50)
		constituent[49].u = u2M2;
		constituent[49].f = fM2sq;
		constituent[50].u = u2M2;
		constituent[50].f = fM2sq;

		// 2MSK4 (51)
		constituent[51].u = u2M2 - uK2;
		constituent[51].f = fM2sq * fK2;

		// M4 (52)
		constituent[52].u = u2M2;
		constituent[52].f = fM2sq;

		// 2MKS4 (53)
		constituent[53].u = u2M2 + uK2;
		constituent[53].f = fM2sq * fK2;

		// SN4 (54)
		constituent[54].u = uM2;
		constituent[54].f = fM2;

		// 3MN4 (55)
		constituent[55].u = u2M2;
		constituent[55].f = fM2four;

		// MS4 (56)
		constituent[56].u = uM2;
		constituent[56].f = fM2;

		// MK4 (57)
		constituent[57].u = uM2 + uK2;
		constituent[57].f = fM2 * fK2;

		// 4MK6 (58)
		constituent[58].u = u4M2 - uK2;
		constituent[58].f = fM2four * fK2;

		// 4MS6 (59)
		constituent[59].u = u4M2;
		constituent[59].f = fM2four;

		// 2MSNK6 (60)
		constituent[60].u = u3M2 - uK2;
		constituent[60].f = fM2cube * fK2;

		// 2MN6, 2Mnu6 (61, 62)
		constituent[61].u = u3M2;
		constituent[61].f = fM2cube;
		constituent[62].u = u3M2;
		constituent[62].f = fM2cube;

		// 3MSK6 (63)
		constituent[63].u = u3M2 - uK2;
		constituent[63].f = fM2cube * fK2;

		// M6 (64)
		constituent[64].u = u3M2;
		constituent[64].f = fM2cube;

		// MSN6 (65)
		constituent[65].u = u2M2;
		constituent[65].f = fM2sq;

		// 4MN6 (66)
		constituent[66].u = u3M2;
		// 4MN6's f is fM2 to the fifth power.
		constituent[66].f = fM2four * fM2;

		// 2MS6 (67)
		constituent[67].u = u2M2;
		constituent[67].f = fM2sq;

		// 2MK6 (68)
		constituent[68].u = u2M2 + uK2;
		constituent[68].f = fM2sq * fK2;
		
	// Convert angles to degrees.
        // 57.29577951 is 180/pi, the number of degrees in one radian. Only M1's and L2's u come
        // from RadianFromxy in radians; every other u above is already in degrees.
        constituent[11].u = constituent[11].u * 57.29577951;
        constituent[34].u = constituent[34].u * 57.29577951;

	}
	
	//----------------------------------------------------------
	// Converts (x,y) into (0 - 2pi)
	//----------------------------------------------------------
	public void RadianFromxy(double x, double y, ref double angle)
	{
		// Returns, in radians from 0 up to 2pi, the direction whose sine follows x and cosine
		// follows y, measured from the positive y axis towards positive x; that is why
		// nodalcorrections passes the sine sum as x. When x and y are both 0, no branch assigns,
		// and angle keeps the value it came in with.
		if (x > 0) {
			if (y > 0) {	// < pi/2
				// x = 1, y = 1 gives pi/4. With y < 0 instead, the result lies between pi/2 and
				// pi; x = 1, y = -1 gives 3pi/4.
				angle = Math.Atan(x / y);
			} else if (y < 0) {
				// pi/2 < angle < pi
				angle = Math.Atan(Math.Abs(y / x)) + Math.PI / 2;
			} else if (y == 0) {
				angle = Math.PI / 2;	// 90 degrees
			}
		} else if (x < 0) {
			// With x negative, y > 0 gives a result between 3pi/2 and 2pi (x = -1, y = 1 gives
			// 7pi/4), and y < 0 gives one between pi and 3pi/2 (x = -1, y = -1 gives 5pi/4).
			if (y > 0) {
				// pi < angle < 3pi/2
				angle = Math.Atan(Math.Abs(y / x)) + (3 * Math.PI / 2);
			} else if (y < 0) {
				// 3pi/2 < angle < 2pi
				angle = Math.Atan(Math.Abs(x / y)) + Math.PI;
			} else if (y == 0) {
				angle = (3 * Math.PI / 2);	// 270 degrees
			}
		} else if (x == 0) {
			if (y > 0) {
			// x = 0 with y > 0 points along the positive y axis and gives 0 rather than 2pi.
			angle = 0;	// zero or 360 degrees
			} else if (y < 0) {
				angle = Math.PI;	// 180 degrees
			}
		}
	}
	
	}
}
