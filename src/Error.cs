/*
 * Numeric result codes returned by QlCoApi operations such as GetDriverDump and GetFirmwareDump.
 * The cmdlets treat qlco_no_error as success. They pass any other value to QlCoApi.GetErrorRecord,
 * which turns it into the ErrorRecord they throw as a terminating PowerShell error.
 */
using System.Management.Automation;
using Microsoft.Win32;

namespace Lannono
{
    /// <summary>
    /// Every member except the last has an explicit value, so inserting or reordering names does
    /// not shift the numbers of the others. The underlying type is the default int.
    /// </summary>
    public enum Error {
        /// <summary>
        /// Success is 50000, not zero, so default(Error), which is 0, matches no member and cannot
        /// be mistaken for success. Callers must compare against this member rather than against 0.
        /// </summary>
        qlco_no_error 				=	50000,
        qlco_error_malloc_failed 	=	50001,
        qlco_error_free_failed 		=	50002,
        qlco_error_enum_adapters 	=	50003,
        qlco_error_invalid_team_type=	50004,
        qlco_error_invalid_failback =	50005,
        qlco_error_invalid_distribution	=	50006,
        qlco_error_no_mivibex_adapters	=	50007,
        qlco_error_invalid_primary		=	50008,
        qlco_error_enum_teams_list		=	50009,
        qlco_error_team_name_exists		=	50010,
        qlco_error_illegal_mac			=	50011,
        qlco_error_query_properties		=	50012,
        qlco_error_create_team			=	50013,
        qlco_error_com_init				=	50014,
        qlco_error_invalid_team_id	 	=   50015,
        qlco_error_add_remove_adapter	=   50016,
        qlco_error_adapter_exists		=   50017,
        qlco_error_adapter_not_found    =   50018,
        qlco_error_oid_query		    =   50019,
        qlco_error_virtual_not_found    =   50020,
        qlco_error_add_remove_virtual   =   50021,
        qlco_error_invalid_vlan_id      =   50022,
        qlco_error_vlan_not_supported   =   50023,
        qlco_error_vlanid_exists        =   50024,
        qlco_error_vlanname_exists      =   50025,
        qlco_error_untagged_vlan_exists =   50026,
        qlco_error_modify_properties_failed=50027,
        qlco_error_modify_team		    =   50028,
        qlco_error_enum_devices 	    =   50029,
        qlco_error_reload_team	 	    =   50030,
        qlco_error_max_vlans		    =   50031,
        qlco_error_save_team 		    =   50032,
        qlco_error_restore_team  	    =   50033,
        qlco_error_file_operation       =   50034,
        qlco_error_invalid_file  	    =   50035,
        qlco_error_delete_team   	    =   50036,
        qlco_error_invalid_property_id  =   50037,
        qlco_error_schultz  	        =   50038,
        qlco_error_config_lock          =   50039,
        qlco_error_lib_busy             =   50040,
        qlco_error_lib_not_initialized  =   50041,
        qlco_error_lib_running          =   50042,
        qlco_error_not_installed        =   50043,
        qlco_error_reboot_required      =   50044,
        qlco_error_invalid_lacp         =   50045,
        qlco_error_CNA                  =   50046,
        qlco_error_NPAR                 =   50047,
        qlco_error_invalid_failbackdelay=   50048,
        qlco_error_nic_mgmt             =   50049,
        qlco_error_is_npar     			=   50050,
        qlco_error_npar_not_supported   =   50051,
        qlco_error_npar_flash_read      =   50052,
        qlco_error_npar_flash_write     =   50053,
        qlco_error_eswitch_stats        =   50054,
        qlco_error_is_privileged        =   50055,
        qlco_error_opening_device       =   50056,
        qlco_error_max_adapters         =   50057,
        qlco_error_invalid_param        =   50058,
        qlco_error_invalid_mac_char     =   50059,
        qlco_error_multicast_mac        =   50060,
        qlco_error_broadcast_mac        =   50061,
        qlco_error_custom_settings      =   50062,
        qlco_error_8023ad_exists        =   50063,
        qlco_error_flash_read           =   50064,
        qlco_error_flash_write          =   50065,
        qlco_error_not_supported        =   50066,
        qlco_error_not_nic_fn           =   50067,
        qlco_error_mask_not_supported   =   50068,
        /// <summary>
        /// Numbering jumps from 50068 to 55000 here. Values 50069 through 54999 belong to no
        /// member, so casting such an int gives an unnamed Error that ToString prints as a bare
        /// number.
        /// </summary>
        qlco_error_drv_dump             =   55000,
        qlco_error_fw_dump              =   55001,
        qlco_error_phantom_core         =   55002,
        qlco_error_no_dump              =   55003,
        qlco_error_dev_quiesent         =   55004,
        qlco_error_path_invalid         =   55005,
        qlco_error_minbw_exceeds        =   55006,
        qlco_error_set_bw               =   55007,
        qlco_erorr_set_personality      =   55008,
        qlco_error_invalid_pers         =   55009,
        qlco_error_insuff_buff          =   55010,
        qlco_error_module_load          =   55011,
        qlco_error_no_api               =   55012,
        /// <summary>
        /// Having no initializer, this takes the previous member's value plus one, which is 55013
        /// now. It keeps following whatever member is placed directly above it.
        /// </summary>
        qlco_error_max
    };

}
