using System.Collections;
using FoxBurnerNet;
using GardeRio.Components;

namespace GardeRio
{
    /// <summary>
    /// The drives of the burner, one BurnUnit each, filled when it is made.
    /// </summary>
    public class BurnUnits : IEnumerable
    {
        private Burner MCDB;
        private CDDrive cdDrive;
        private ArrayList units = new ArrayList();

        public BurnUnits(Burner mcdb, CDDrive cdDrive)
        {
            this.MCDB = mcdb;
            this.cdDrive = cdDrive;
            Fill();
        }

        /// <summary>
        /// Reads the drives again. The units made before are dropped, with their selection.
        /// </summary>
        public void Fill()
        {
            units.Clear();
            // Each drive is queried through Device, which is put back afterwards.
            string device = MCDB.Device;
            int count = MCDB.GetDevicesNo(true);
            for (short i = 0; i < count; i++)
            {
                BurnUnit unit = new BurnUnit(MCDB, cdDrive);
                unit.name = MCDB.GetDevicesDevice(i);
                unit.description = unit.name;
                unit.letter = unit.name.Substring(0, 1);
                unit.Id = i;
                MCDB.Device = unit.letter;
                unit.manufacturer = MCDB.GetDeviceInformationVendorID();
                unit.deviceID = MCDB.GetDeviceInformationProductID();
                unit.maxReadSpeed = MCDB.GetMaxReadSpeed();
                unit.maxWriteSpeed = MCDB.GetMaxBurnSpeed();
                unit.isBurner = unit.maxWriteSpeed > 0;
                unit.drive = Burner.GetDrivePath(unit.letter);
                units.Add(unit);
            }
            MCDB.Device = device;
        }

        /// <summary>
        /// All the drives; empty when there is no burner.
        /// </summary>
        public BurnUnit[] GetAllUnitsArray()
        {
            return (BurnUnit[])units.ToArray(typeof(BurnUnit));
        }

        public IEnumerator GetEnumerator()
        {
            return units.GetEnumerator();
        }
    }
}
