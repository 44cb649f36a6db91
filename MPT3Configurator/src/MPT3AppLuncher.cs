/*
 * Prepares the configurator's startup by specializing the framework's Luncher for MainForm. One
 * override fills the command registry with named CommandBase objects. The other maps the
 * IHartMasterService interface to its HartMasterService implementation. Both overrides make their
 * own registrations first and then defer to the base class. The class keeps no state of its own:
 * every registration goes through the framework's CommandsManager or ServicesManager.
 */
using System;
using System.Windows.Forms;
using LightUIFramework.Commands;
using LightUIFramework.Services;
using LightUIFramework.Startup;
using MPT3Configurator.Services;
using MPT3Configurator.Views;

namespace MPT3Configurator
{
    /// <summary>
    /// Supplies MainForm as Luncher's type argument and customizes only the two registration hooks
    /// below; the class declares no fields or constructor.
    /// </summary>
    public class MPT3AppLuncher : Luncher<MainForm>
    {
        /// <summary>
        /// Registers 92 CommandBase objects, each built from one string naming it. The strings are
        /// all distinct, including near-identical labels such as the CalZero and CalGain entries,
        /// which differ only in their command number.
        /// </summary>
        protected override void RegisterCommands()
        {
            // Application-level actions come first: opening and saving the configuration file, the
            // OpenCom and CloseCom port actions, and searching for, reading from, writing to or
            // changing the device.
            CommandsManager.RegisterCommand(new CommandBase("Open file"));
            CommandsManager.RegisterCommand(new CommandBase("Save file"));
            CommandsManager.RegisterCommand(new CommandBase("Save As"));
            CommandsManager.RegisterCommand(new CommandBase("OpenCom"));
            CommandsManager.RegisterCommand(new CommandBase("CloseCom"));
            CommandsManager.RegisterCommand(new CommandBase("Search for device"));
            CommandsManager.RegisterCommand(new CommandBase("Read Conf"));
            CommandsManager.RegisterCommand(new CommandBase("Write Conf"));
            CommandsManager.RegisterCommand(new CommandBase("Change device"));
            // From here, labels follow the pattern CommandN, some with a dash and a short
            // description. The number and text live only inside the name string; no separate
            // numeric value is passed to CommandBase.
            CommandsManager.RegisterCommand(new CommandBase("Command0"));
            CommandsManager.RegisterCommand(new CommandBase("Command1"));
            CommandsManager.RegisterCommand(new CommandBase("Command2"));
            CommandsManager.RegisterCommand(new CommandBase("Command1 and 2"));
            CommandsManager.RegisterCommand(new CommandBase("Command3"));
            CommandsManager.RegisterCommand(new CommandBase("Command6"));
            CommandsManager.RegisterCommand(new CommandBase("Command12 - Read message"));
            CommandsManager.RegisterCommand(new CommandBase("Command13 - Read tag, descriptor, date"));
            CommandsManager.RegisterCommand(new CommandBase("Command14"));
            CommandsManager.RegisterCommand(new CommandBase("Command15"));
            CommandsManager.RegisterCommand(new CommandBase("Command16 - Read final assembly number"));
            CommandsManager.RegisterCommand(new CommandBase("Command17 - Write message"));
            CommandsManager.RegisterCommand(new CommandBase("Command18 - Write tag, descriptor, date"));
            CommandsManager.RegisterCommand(new CommandBase("Command19 - Write final assembly number"));
            CommandsManager.RegisterCommand(new CommandBase("Command34"));
            CommandsManager.RegisterCommand(new CommandBase("Command35"));
            CommandsManager.RegisterCommand(new CommandBase("Command36 - Span Button"));
            CommandsManager.RegisterCommand(new CommandBase("Command37 - Zero Button"));
            CommandsManager.RegisterCommand(new CommandBase("Command38 - Reset Configuration Changed"));
            CommandsManager.RegisterCommand(new CommandBase("Command40 - Fixed mode"));
            CommandsManager.RegisterCommand(new CommandBase("Command42 - Reset"));
            CommandsManager.RegisterCommand(new CommandBase("Command44 - Write PV Units"));
            CommandsManager.RegisterCommand(new CommandBase("Command45 - Trim DAC Zero"));
            CommandsManager.RegisterCommand(new CommandBase("Command46 - Trim DAC Gain"));
            CommandsManager.RegisterCommand(new CommandBase("Command47 - Write Transfer Fun"));
            CommandsManager.RegisterCommand(new CommandBase("Command48 - Read additional status"));
            CommandsManager.RegisterCommand(new CommandBase("Command49 - Write PV sensor serial"));
            CommandsManager.RegisterCommand(new CommandBase("Command59 - Set no of preambles"));
            // The 138 to 146 entries mix described labels (Undo, Read Imode, Write Imode) with
            // bare numbered ones; each bare label is still a separate command.
            CommandsManager.RegisterCommand(new CommandBase("Command138 - Undo"));
            CommandsManager.RegisterCommand(new CommandBase("Command139 - Read Imode"));
            CommandsManager.RegisterCommand(new CommandBase("Command140 - Write Imode"));
            CommandsManager.RegisterCommand(new CommandBase("Command143"));
            CommandsManager.RegisterCommand(new CommandBase("Command144"));
            CommandsManager.RegisterCommand(new CommandBase("Command145"));
            CommandsManager.RegisterCommand(new CommandBase("Command146"));
            CommandsManager.RegisterCommand(new CommandBase("Command150 - Read temp ranges"));
            CommandsManager.RegisterCommand(new CommandBase("Command151 - Read Mod Przetw"));
            CommandsManager.RegisterCommand(new CommandBase("Command153 - Read Head Sensor Limits"));
            CommandsManager.RegisterCommand(new CommandBase("Command154 - Write Head Sensor Limits"));
            CommandsManager.RegisterCommand(new CommandBase("Command198 - Write Mod Przetw"));
            CommandsManager.RegisterCommand(new CommandBase("Command199 - Write DeviceID"));
            CommandsManager.RegisterCommand(new CommandBase("Command202 - CalZero"));
            CommandsManager.RegisterCommand(new CommandBase("Command203 - CalGain"));
            CommandsManager.RegisterCommand(new CommandBase("Command204"));
            CommandsManager.RegisterCommand(new CommandBase("Command205"));
            CommandsManager.RegisterCommand(new CommandBase("Command206"));
            CommandsManager.RegisterCommand(new CommandBase("Command207 - Write temp ranges"));
            CommandsManager.RegisterCommand(new CommandBase("Command208 - Read DAC compensation coeficients"));
            CommandsManager.RegisterCommand(new CommandBase("Command209 - Read PWM calibration coeficients"));
            CommandsManager.RegisterCommand(new CommandBase("Command210 - Set default"));
            CommandsManager.RegisterCommand(new CommandBase("Command211 - Read CPU temp coef."));
            // The 148 and 149 entries come in Read, Add and Reset triples and use a space instead
            // of the dash separator, so code that refers to them by name needs these exact
            // spellings.
            CommandsManager.RegisterCommand(new CommandBase("Command148 Read"));
            CommandsManager.RegisterCommand(new CommandBase("Command148 Add"));
            CommandsManager.RegisterCommand(new CommandBase("Command148 Reset"));
            CommandsManager.RegisterCommand(new CommandBase("Command149 Read"));
            CommandsManager.RegisterCommand(new CommandBase("Command149 Add"));
            CommandsManager.RegisterCommand(new CommandBase("Command149 Reset"));
            // Compensation entries carry no command number. Start, stop and status each get their
            // own entry, and Test Start and Test Status form a separate pair.
            CommandsManager.RegisterCommand(new CommandBase("Compensation start"));
            CommandsManager.RegisterCommand(new CommandBase("Compensation stop"));
            CommandsManager.RegisterCommand(new CommandBase("Compensation status"));
            CommandsManager.RegisterCommand(new CommandBase("Compensation Test Start"));
            CommandsManager.RegisterCommand(new CommandBase("Compensation Test Status"));
            // The 216 to 223 range pairs a set and a read SVCal entry with three CalZero and
            // CalGain pairs, which are told apart only by their numbers.
            CommandsManager.RegisterCommand(new CommandBase("Command216 - SetSVCal"));
            CommandsManager.RegisterCommand(new CommandBase("Command218 - ReadSVCal"));
            CommandsManager.RegisterCommand(new CommandBase("Command220 - CalZero"));
            CommandsManager.RegisterCommand(new CommandBase("Command221 - CalGain"));
            CommandsManager.RegisterCommand(new CommandBase("Command222 - CalZero"));
            CommandsManager.RegisterCommand(new CommandBase("Command223 - CalGain"));
            CommandsManager.RegisterCommand(new CommandBase("Command239 - Verify head sync"));
            CommandsManager.RegisterCommand(new CommandBase("Command241 - Head sync"));
            CommandsManager.RegisterCommand(new CommandBase("Command246 - Write Sec Code"));
            CommandsManager.RegisterCommand(new CommandBase(" Command247 - Write Prot Code"));
            CommandsManager.RegisterCommand(new CommandBase("Command249"));
            // Setup, compensation-coefficient, table-editing and unit-change entries carry
            // descriptive names only, like the file and port actions at the top.
            CommandsManager.RegisterCommand(new CommandBase("DCO Setup"));
            CommandsManager.RegisterCommand(new CommandBase("Output compensation"));
            CommandsManager.RegisterCommand(new CommandBase("Read out compens coef."));
            CommandsManager.RegisterCommand(new CommandBase("Edit Output Table"));
            CommandsManager.RegisterCommand(new CommandBase("Edit Sensor Linearyzation Table"));
            CommandsManager.RegisterCommand(new CommandBase("ChangeUnit"));
            // Number 200 appears in three labels: the SetTBCCR3 entry and the two memory read and
            // write entries that mention cmd 200.
            CommandsManager.RegisterCommand(new CommandBase("Command200 - SetTBCCR3"));
            CommandsManager.RegisterCommand(new CommandBase("Read memory with cmd 200"));
            CommandsManager.RegisterCommand(new CommandBase("Write memory with cmd 200"));
            CommandsManager.RegisterCommand(new CommandBase("Reset Statistics"));
            
            // Calls the base implementation only after the 92 local registrations, so the base
            // registration logic runs after them; dropping this call would skip that logic
            // entirely.
            base.RegisterCommands();
        }

        /// <summary>
        /// Maps one service contract to its implementation by passing both Type objects, so no
        /// HartMasterService instance is constructed in this method.
        /// </summary>
        protected override void RegisterServices()
        {
            ServicesManager.RegisterService(typeof(IHartMasterService), typeof(HartMasterService)); //HartMasterService
            // As in RegisterCommands, the base hook runs after the local mapping has been
            // registered.
            base.RegisterServices();
        }
    }
}
