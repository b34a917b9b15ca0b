/*
 * Maps a numeric runtime error code to a fixed message text through a single switch, with "Unknown
 * Error" for any code not listed. The method keeps no state and has no side effects. Many texts
 * carry printf-style placeholders such as %u, %s, %d or %02u, or the letters n and xx, and they
 * are returned exactly as written, so any value insertion is left to the caller.
 */
namespace TorteRen.ProConOS.Configuration
{
    /// <summary>
    /// Static because the lookup depends only on its argument.
    /// </summary>
    public static class TransformError
    {
        /// <summary>
        /// The parameter is unsigned, so no negative code can reach the switch; 0 and every value
        /// between or above the listed cases, such as 9 or 60000, fall through to the default text.
        /// </summary>
        public static string GetErrorString(uint errorByte)
        {
            switch (errorByte)
            {
                // Codes 1 to 7 give short category labels ending in a colon rather than complete
                // messages, e.g. GetErrorString(3) returns "Memory Management:", so a caller can
                // prefix them to further detail.
                case 1:
                    return "TaskCommunication:";
                case 2:
                    return "Code Generation :";
                case 3:
                    return "Memory Management:";
                case 4:
                    return "PLC-User-Error :";
                case 5:
                    return "Debug :";
                case 6:
                    return "Exchange of system data:";
                case 7:
                    return "IO-Driver:";
                // Code 8 is the only one of the low codes whose label has no trailing colon.
                case 8:
                    return "Group number of error";
                // From here on each code returns a complete message; the wording itself ("Error",
                // "ERROR", "Internal Error", "Warning") is the only sign of severity, as the
                // method returns nothing else.
                case 24:
                    return "ERROR: CRC of retain file is not the same as used for project";
                case 37:
                    return "Error : Operand not implemented or area exceeded!";
                case 38:
                    return "Error : Accessing Initialization file failed";
                case 53:
                    return "Error : wrong or missing trigger condition";
                case 54:
                    return "Internal Error : Too many data requested!";
                case 70:
                    return "Internal Error : Less data send!";
                // The longest texts, like this one, are returned whole, so display code must allow
                // for long single-line strings.
                case 72:
                    return "ERROR: retain user data is not supported by the following features: Write_Retain_FB, retain copy task and save and restore retain!";
                case 84:
                    return "Internal Error : Unknown system mode! PLC stopped!";
                case 85:
                    return "Error : data type not supported";
                case 86:
                    return "Internal Error : Unexpected online service order!";
                case 97:
                    return "Internal error : Remote control disabled";
                case 116:
                    return "Error : Division by 0!";
                case 165:
                    return "Error : error in recorded logic analyzer data";
                case 166:
                    return "Internal error : Data group exceeds limit of 64K!";
                case 179:
                    return "Internal Error : inserting POU";
                case 180:
                    return "Error : Bus error!";
                case 181:
                    return "Error : Too many power-flow addresses!";
                case 196:
                    return "Error : Stack overflow!";
                case 197:
                    return "Error : Power-flow not possible!";
                case 198:
                    return "Internal Error : Incorrect refresh of retain data!";
                case 212:
                    return "Internal Error : Not implemented CPU instruction!:";
                case 214:
                    return "Error : Device for holding retain data not available!";
                // The leading asterisk is part of the returned text, as it is for some later
                // messages.
                case 228:
                    return "* Internal Error : Non initialized interrupt!:";
                case 230:
                    return "Internal Error : Invalid group for retain data!";
                case 243:
                    return "Internal Error : Memory reorganization not possible, PLC stopped!";
                case 244:
                    return "Internal Error : Wrong interrupt!";
                case 245:
                    return "Internal Error : Invalid type of list!";
                case 292:
                    return "Error : Error during indirect variable access!";
                case 309:
                    return "Error : This debug function is not available when the program is in (E)EPROM";
                case 310:
                    return "Internal Error : (PDD) Symbol exists several times!";
                case 323:
                    return "Error : Acceptation of retain CRC failed!";
                case 324:
                    return "Internal Error : Error in task configuration";
                case 340:
                    return "Error : Error in I/O configuration";
                case 342:
                    return "Internal Error : (PDD) No memory for fast symbol access (information only)!";
                // Several retired codes (357, 371, 373, 387, 403, 419, 500, 16837, 16885, 33109,
                // 49507) return a "no more used" text instead of reaching the default; its
                // capitalization differs between cases, so a caller matching on it must ignore
                // case.
                case 357:
                    return "no more used";
                case 371:
                    return "No more used";
                case 373:
                    return "no more used";
                case 374:
                    return "Error : zip device is not installed";
                case 386:
                    return "Error! Versions of used MSFC doesn't match";
                case 387:
                    return "No more used";
                case 389:
                    return "Power-flow not supported with several programming systems at the same time!";
                case 390:
                    return "Error : file device is not installed";
                case 402:
                    return "Error! No MSFC data to run project! PLC reset!";
                case 403:
                    return "No more used";
                case 404:
                    return "Error : Initializing I/O driver failed!";
                case 405:
                    return "Power-flow not possible! Probably boot project does not exist or does not match to project";
                case 418:
                    return "Internal Error : Inline code too large";
                case 419:
                    return "No more used";
                case 420:
                    return "Internal error : Breakpoint unexpected!";
                case 422:
                    return "Error : Network variable";
                case 435:
                    return "Internal Error : Not all POU sent!";
                case 436:
                    return "Error : Unknown I/O driver";
                case 438:
                    return "Error : Corrupt command list sent during 'Download changes'";
                case 439:
                    return "Error : Network variable, illegal data received";
                case 451:
                    return "Internal Error : No program memory defined!";
                case 454:
                    return "Internal Error : Real time violation check failed";
                case 468:
                    return "Internal Error : Error in data configuration!";
                case 470:
                    return "Internal Error : 'Download changes' can't be proceeded in real time mode";
                case 484:
                    return "Internal Error : Error in retain data configuration!";
                case 500:
                    return "no more used";
                case 502:
                    return "Error: Load of boot project or download currently not possible. Try again later!";
                case 516:
                    return "Internal Error : Critical error in floating point unit!";
                case 517:
                    return "Internal Error : Debug task not installed!";
                case 532:
                    return "Internal Error : Fatal error!";
                // Code 533 still gets its own text, distinct from "Unknown Error", even though
                // that text states the code is not to be used.
                case 533:
                    return "This error code must not be used";
                // Codes 548 and 564 return the identical string, so the text alone cannot tell
                // which code was reported.
                case 548:
                    return "Error : String error!";
                case 549:
                    return "Logic analyzer cannot be started multiple!";
                case 564:
                    return "Error : String error!";
                case 565:
                    return "Error : user request denied, not master client";
                // Codes 580 through 708 in steps of 16 are string-handling errors that add a
                // specific cause after the shared "String error!" prefix, e.g. 580 adds that the
                // output string is too short.
                case 580:
                    return "Error : String error! Output string is too short";
                // Code 16453 returns this same text, so the message does not identify which of the
                // two codes occurred.
                case 581:
                    return "Error : no memory available";
                case 596:
                    return "Error : String error! Input string is too short";
                case 597:
                    return "Error : logic analyzer cannot be started when continuous logic analyzer is running";
                case 612:
                    return "Error : String error! Invalid input parameter 'p' or 'l' (position or length)";
                case 613:
                    return "Error : continuous logic analyzer cannot be started when logic analyzer is running";
                case 628:
                    return "Error : String error! The second string is identical to the output string";
                case 629:
                    return "Error : logic analyzer recording active";
                case 644:
                    return "Error : String error! Invalid string comparison";
                case 645:
                    return "Error : recording continuous logic analyzer data";
                case 660:
                    return "Error : String error! Data type not supported for the string conversion";
                case 661:
                    return "Error : Continuous logic analyzer cannot be started multiple!";
                case 676:
                    return "Error : String error! Error in the format string";
                case 692:
                    return "Error : String error! Invalid input value for this format string";
                case 708:
                    return "Error : String error! Error during string conversion";
                // Like code 533, this message text does not prefix the category, so filtering by
                // prefix would miss it.
                case 724:
                    return "Demo version of PLC expired";
                case 740:
                    return "Trial version of PLC expired";
                case 756:
                    return "Dongle of PLC removed";
                case 772:
                    return "Error: Key Switch not in valid position";
                // Codes 775, 1031 and 1287 share one wording and differ only in the quoted
                // IO-driver name.
                case 775:
                    return "Error : Error occurred in IO-Driver 'CIF_DRV'";
                case 839:
                    return "Error : CIF-Driver DLL missing";
                case 919:
                    return "Error : Error register shared memory section";
                case 1031:
                    return "Error : Error occurred in IO-Driver 'CANopen'";
                case 1287:
                    return "Error : Error occurred in IO-Driver 'SST5136'";
                // Codes 1543 to 1575 concern one network variable driver; each later code adds a
                // more specific cause to the same prefix.
                case 1543:
                    return "Error : Network variable driver 'NV_NDDS'";
                case 1559:
                    return "Error : Network variable driver 'NV_NDDS', subscriber or publisher group not found";
                case 1575:
                    return "Error : Network variable driver 'NV_NDDS', PDD entry not found";
                // Codes 1591 to 1783 and 2055 to 2103 belong to another network variable driver;
                // both Warning and Error texts appear in this range, e.g. 1591 is a warning while
                // 1607 is an error.
                case 1591:
                    return "Warning : NVTCPUDP driver initialization warning. PDD flag for network variable(s) missing!";
                case 1607:
                    return "Error : NVTCPUDP driver initialization error. 'Init' of the communication failed!";
                case 1623:
                    return "Error : NVTCPUDP driver initialization error. Subscriber initialization error!";
                case 1639:
                    return "Error : NVTCPUDP driver initialization error. Publisher initialization error!";
                case 1655:
                    return "Error : NVTCPUDP driver initialization error. No PDD variables found!";
                case 1671:
                    return "Error : NVTCPUDP driver initialization error. Winsock.dll not found!";
                case 1687:
                    return "Error : NVTCPUDP driver initialization error. Creation or binding of UDP socket failed!";
                case 1703:
                    return "Error : NVTCPUDP driver initialization error. Creation or binding of multicast socket failed!";
                case 1719:
                    return "Error : NVTCPUDP driver initialization error. Multicast is not supported!";
                case 1735:
                    return "Error : NVTCPUDP driver initialization error. 'Init' or 'Open' of the driver failed!";
                case 1751:
                    return "Warning : NVTCPUDP driver communication warning. UDP send failed!";
                case 1767:
                    return "Warning : NVTCPUDP driver communication warning. Multicast send failed!";
                case 1783:
                    return "Warning : NVTCPUDP driver execution warning. An error during data stream copying occurred!";
                // Codes 1799 to 1863 return plain descriptions without any Error or Warning
                // prefix.
                case 1799:
                    return "There are not one IN/ OUT IO-Groups for these driver";
                case 1815:
                    return "Error concerning reading file profinet.dat";
                case 1831:
                    return "Error concerning PROFINET start up";
                case 1847:
                    return "PDD entry not found";
                case 1863:
                    return "Wrong data type concerning PNetPropGet or PNetPropPut";
                case 2055:
                    return "Warning : NVTCPUDP driver execution warning. The data stream exceeded 64KByte!";
                case 2071:
                    return "Warning : NVTCPUDP driver communication warning. A too old data packet was received!";
                case 2087:
                    return "Warning : NVTCPUDP driver communication warning. Data exchange between NVTCPUDP driver and runtime failed!";
                case 2103:
                    return "Warning : NVTCPUDP driver execution warning. Number of variables in the user defined data types has exceeded the limit!";
                // Codes 2311 to 2407 use an upper-case ERROR prefix, several with a leading
                // asterisk, and 2391 and 2407 keep a %d placeholder for the line number.
                case 2311:
                    return "ERROR : Failed to initialize CANopen-MasterManager Hardware";
                case 2327:
                    return "ERROR : Config of Heartbeat failed.";
                case 2343:
                    return "*ERROR : Flag is not set to Master or Slave. Configuration not possible";
                case 2359:
                    return "*ERROR : INI file is missing.:";
                case 2375:
                    return "*ERROR : Concise DCF file is missing.";
                case 2391:
                    return "*ERROR : Configuration of CANLine %d as Master failed!";
                case 2407:
                    return "*ERROR : Set NodeID and Baud-rate for CANLine %d failed!";
                // Codes from 16402 upward mostly carry placeholders; e.g. GetErrorString(16403)
                // returns "Internal Error: POU '%s' invalid" with %s still in place.
                case 16402:
                    return "Internal Error : No code for module n";
                case 16403:
                    return "Internal Error: POU '%s' invalid";
                case 16404:
                    return "Internal Error : Invalid function or function block n!";
                case 16407:
                    return "Error : Board No. %u not instantiated";
                case 16417:
                    return "Internal error : Memory task error number n";
                // The %u here is not filled in, so the returned text shows the literal placeholder
                // where a number would go.
                case 16418:
                    return "Memory Error! WN %u: Not enough memory in PLC! -> Shrink project";
                case 16419:
                    return "Internal Error: POU '%s' has unknown POU type";
                case 16420:
                    return "Error : Invalid firmware function or function block n!";
                case 16423:
                    return "Error : Board No. %u not allowed";
                case 16424:
                    return "ERROR: save retain file failed. Error code: %d* !";
                case 16433:
                    return "Internal error : Communication task error number n";
                case 16434:
                    return "Error! WN %u: Instruction not implemented or incorrect data type!";
                case 16435:
                    return "Memory Error! Not enough memory on PLC for POU '%s' during insertion!";
                case 16436:
                    return "Internal Error : Invalid program n!";
                case 16439:
                    return "Error : Input Group (VAR_ADR := %u) doesn't fit";
                case 16440:
                    return "ERROR: restore retain file failed. Error code: %d !";
                case 16449:
                    return "Internal error : Debug task error number n";
                case 16450:
                    return "Error! WN %u: Code exceeds 64K limit!";
                case 16451:
                    return "Memory Error! POU '%s' exceeds 64K module size during insertion!";
                case 16453:
                    return "Error : no memory available";
                case 16455:
                    return "Error : Output Group (VAR_ADR := %u) doesn't fit";
                case 16465:
                    return "Internal error : Root task error number n";
                case 16466:
                    return "Error  WN %u: Missing Label";
                case 16471:
                    return "Error : Board No. %u not found";
                // Code 16610 returns this identical string, so both codes produce the same
                // message.
                case 16482:
                    return "Internal Error! WN %u: Error passing on parameter!";
                case 16485:
                    return "Internal Error : Setting breakpoint at function or function block n not possible!";
                case 16486:
                    return "Error : Installation of IO-Driver %u failed";
                case 16487:
                    return "Error : Error reading inputs (Board No. %u)";
                case 16498:
                    return "Error! WN % u: Nesting level of parenthesis exceeded";
                case 16502:
                    return "Error : Instantiation of IO-Driver %u failed";
                case 16503:
                    return "Error : Error writing outputs (Board No. %u)";
                case 16514:
                    return "Error! WN %u: Nesting error!";
                case 16515:
                    return "Error ! Tried to insert the POU that does not belong to";
                case 16518:
                    return "File error %u! Error during accessing file device!";
                case 16519:
                    return "Internal Error : Can't create Semaphore (Board No. %u)";
                case 16530:
                    return "Internal Error! WN %u: Undefined parameter!";
                case 16531:
                    return "Internal Error : Error (%u) in memory management!";
                case 16534:
                    return "Error : Instantiation of Instance @%u failed";
                case 16535:
                    return "Error : Invalid memory size (Board No. %u)";
                case 16546:
                    return "Error! Automatic data type conversion of operand not possible !";
                case 16551:
                    return "Error : Invalid board address (Board No. %u)";
                case 16562:
                    return "Error! Automatic data type conversion of accumulator not possible !";
                case 16566:
                    return "Memory Error : Out of memory (dynamic memory)!";
                case 16578:
                    return "Error! WN %u: Maximum number of errors reached, code generation stopped";
                case 16594:
                    return "Error! Error(s) occurred in POU %u during code generation !";
                case 16610:
                    return "Internal Error! WN %u: Error passing on parameter!";
                case 16611:
                    return "Internal Error : Invalid POU type for POU '%s'";
                case 16626:
                    return "Internal Error! WN %u: Operand not implemented or area exceeded!";
                case 16630:
                    return "Internal Error : (PDD) Definition of data type (%u) was made twice!";
                case 16642:
                    return "Error! WN %u: Illegal data type of accumulator (expecting ANYNUM)";
                case 16644:
                    return "Error : System Error in module xx (belongs to previous) system error)";
                case 16646:
                    return "Internal Error : (PDD) Data type (subtype) definition (%u) not found!";
                case 16658:
                    return "Error! WN %u: Illegal data type of accumulator (expecting ANYBIT)";
                case 16660:
                    return "Error : System Error at line xx (belongs to previous) module no)";
                case 16661:
                    return "Error : No debug information for POU n";
                case 16662:
                    return "Internal Error : (PDD) Unknown data type (%u)!";
                case 16674:
                    return "Internal Error : WN %u: Data type of accumulator not valid";
                case 16677:
                    return "Error : No debug information for WN n";
                case 16678:
                    return "Internal Error : (PDD) Symbol not found (process variable : %u)!";
                case 16690:
                    return "Internal Error : WN %u: Selected index register not valid";
                case 16691:
                    return "Error : Memory error for initialized data of POU '%s'!";
                // Example: GetErrorString(16692) returns "Watchdog exceeded in task %02u"
                // unchanged; no task number is inserted.
                case 16692:
                    return "Watchdog exceeded in task %02u";
                case 16706:
                    return "Internal Error! WN %u: Illegal data type of accumulator";
                case 16709:
                    return "Internal Error : Missing code for POU n!";
                case 16710:
                    return "Internal Error : (PDD) Operand area exceeded (process variable : %u)!";
                case 16722:
                    return "Internal Error : WN n: Not all accumulator values that were pushed are popped";
                case 16738:
                    return "Internal Error : WN n: Maximum number of accumulator pushes reached";
                case 16742:
                    return "Error : IO-Driver %d not announced";
                case 16754:
                    return "Internal Error : WN n: Tried to pop an accumulator which was not pushed";
                // The "xx" is literal text like the "n" used in other messages, not a placeholder
                // a printf-style formatter would replace.
                case 16772:
                    return "Error : CPU is occupied with xx percent!";
                case 16805:
                    return "Internal Error : Breakpoint in PG n not possible!";
                case 16818:
                    return "Error! WN %u: Misaligned data type!";
                case 16821:
                    return "Internal Error : Breakpoint in SPG n not possible!";
                case 16834:
                    return "Error! WN %u: Jump label out of range!";
                case 16836:
                    return "Internal error : Watchdog exceeded in system task ID = %02u";
                case 16837:
                    return "no more used";
                case 16851:
                    return "Internal Error : Invalid FB number %u!";
                case 16853:
                    return "Internal Error : No force list available!";
                case 16867:
                    return "Internal Error : Invalid PG number %u!";
                case 16870:
                    return "Internal Error : Project modification can't be performed online";
                case 16883:
                    return "Internal Error : Invalid SPG number %u!";
                case 16885:
                    return "no more used";
                // Codes 17175 to 17703 are board and driver errors, most taking a board number or
                // error number through %u or %d.
                case 17175:
                    return "Error : Can't switch Host State (Board No. %u)";
                case 17188:
                    return "Unknown Exception Number %u";
                case 17191:
                    return "Error : CIF Error Number: %d";
                case 17207:
                    return "Error : Error concerning INI-File (Board No. %u)";
                case 17255:
                    return "Error : Board not found (Board No. %u)";
                case 17271:
                    return "Error : Board number (Board: %u) error occur";
                case 17287:
                    return "Error : CIF-Identify-Error (Error ID: %u)";
                case 17319:
                    return "Error : cif driver works unequal mode buffered host controlled";
                case 17431:
                    return "Error : CAN Error Number: %d";
                case 17687:
                    return "Error : Error configuration failed (Board No. %u)";
                case 17703:
                    return "Error : SST Error Number: (Code %d)";
                // Codes from 32790 upward mix internal errors with warnings, e.g. 32883 and 32963
                // both warn about program memory use at different percentages.
                case 32790:
                    return "Internal Error : Invalid type of module!";
                case 32836:
                    return "Internal Error : Invalid change of mode!";
                case 32867:
                    return "Error ! Cannot insert a POU because there is no project known";
                case 32883:
                    return "Warning : Project uses more than 80 percent of program memory";
                case 32900:
                    return "Warning: PLC stopped!";
                case 32917:
                    return "Error : write access is not allowed for this variable";
                case 32932:
                    return "Warning : Function PLC_STOP executed!";
                case 32963:
                    return "Warning : Project uses more than 40 percent of program memory";
                case 32981:
                    return "Internal Error : Error in power-flow list (invalid entries)!";
                case 33109:
                    return "no more used";
                case 33124:
                    return "Warning : Warm-start not possible! Cold-start performed.";
                case 33140:
                    return "Warning : No retain area to hold startup information.";
                case 33174:
                    return "Warning: Network variable group without any variable";
                case 35191:
                    return "Warning : No free entry in Tx or Rx Queue";
                // Codes from 49235 upward are mostly warnings and duplicate-definition errors; the
                // largest listed code is 51591.
                case 49235:
                    return "Warning : POU %s uses more than 80 percent of POU memory";
                case 49269:
                    return "Error : Cannot set breakpoint at this line (WN n)!";
                case 49300:
                    return "Warning: Task %u killed!";
                case 49315:
                    return "Warning : Actual project size : %u kByte";
                case 49381:
                    return "Warning : Not enough memory for recording the requested cycles. A maximum amount of n cycles will be recorded!";
                case 49411:
                    return "Warning : Actual POU size : %u byte";
                case 49413:
                    return "Warning : Not enough memory for recording the requested pre trigger cycles. A maximum amount of n pre trigger cycles will be recorded !";
                case 49427:
                    return "Internal Error : PG '%u' is defined more than once!";
                case 49443:
                    return "Internal Error : SPG '%u' is defined more than once!";
                case 49491:
                    return "Internal Error : FB '%u' is defined more than once!";
                case 49507:
                    return "No more used";
                case 49940:
                    return "Warning: Exception detected in user task %u!";
                case 51591:
                    return "Warning : Fatal error occurred during configuration of instance : %d !";
                // Any code without a case, including 0, returns this fixed text instead of
                // throwing, so callers always get a non-null string.
                default:
                    return "Unknown Error";
            }
        }
    }
}
