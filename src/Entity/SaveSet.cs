/*
 * Serializable settings record made of the isFullUpdateOnSave string plus one hundred numbered
 * string fields, resv_1 through resv_100, all starting as empty strings. UtilParam holds one
 * shared instance of it.
 */
using System;

namespace WeatherSensor_Pro.Entity
{
    /// <summary>
    /// Runtime serialization stores each field under its name, so renaming, removing or retyping
    /// any field here changes the stored form and can stop previously saved data from loading.
    /// </summary>
    [Serializable]
    internal class SaveSet
    {
        /// <summary>
        /// Initialized both here and in the constructor. The field initializer runs first, and then
        /// the constructor body assigns the same empty string again.
        /// </summary>
        public String isFullUpdateOnSave = "";
        /// <summary>
        /// Each numbered field is an independent public string initialized to "" rather than left
        /// null, so calling string members on one of them does not throw on a fresh instance.
        /// </summary>
        public String resv_1 = "";
        public String resv_2 = "";
        public String resv_3 = "";
        public String resv_4 = "";
        public String resv_5 = "";
        public String resv_6 = "";
        public String resv_7 = "";
        public String resv_8 = "";
        public String resv_9 = "";
        public String resv_10 = "";
        public String resv_11 = "";
        public String resv_12 = "";
        public String resv_13 = "";
        public String resv_14 = "";
        public String resv_15 = "";
        public String resv_16 = "";
        public String resv_17 = "";
        public String resv_18 = "";
        public String resv_19 = "";
        public String resv_20 = "";
        public String resv_21 = "";
        public String resv_22 = "";
        public String resv_23 = "";
        public String resv_24 = "";
        public String resv_25 = "";
        public String resv_26 = "";
        public String resv_27 = "";
        public String resv_28 = "";
        public String resv_29 = "";
        public String resv_30 = "";
        public String resv_31 = "";
        public String resv_32 = "";
        public String resv_33 = "";
        public String resv_34 = "";
        public String resv_35 = "";
        public String resv_36 = "";
        public String resv_37 = "";
        public String resv_38 = "";
        public String resv_39 = "";
        public String resv_40 = "";
        public String resv_41 = "";
        public String resv_42 = "";
        public String resv_43 = "";
        public String resv_44 = "";
        public String resv_45 = "";
        public String resv_46 = "";
        public String resv_47 = "";
        public String resv_48 = "";
        public String resv_49 = "";
        public String resv_50 = "";
        public String resv_51 = "";
        public String resv_52 = "";
        public String resv_53 = "";
        public String resv_54 = "";
        public String resv_55 = "";
        public String resv_56 = "";
        public String resv_57 = "";
        public String resv_58 = "";
        public String resv_59 = "";
        public String resv_60 = "";
        public String resv_61 = "";
        public String resv_62 = "";
        public String resv_63 = "";
        public String resv_64 = "";
        public String resv_65 = "";
        public String resv_66 = "";
        public String resv_67 = "";
        public String resv_68 = "";
        public String resv_69 = "";
        public String resv_70 = "";
        public String resv_71 = "";
        public String resv_72 = "";
        public String resv_73 = "";
        public String resv_74 = "";
        public String resv_75 = "";
        public String resv_76 = "";
        public String resv_77 = "";
        public String resv_78 = "";
        public String resv_79 = "";
        public String resv_80 = "";
        public String resv_81 = "";
        public String resv_82 = "";
        public String resv_83 = "";
        public String resv_84 = "";
        public String resv_85 = "";
        public String resv_86 = "";
        public String resv_87 = "";
        public String resv_88 = "";
        public String resv_89 = "";
        public String resv_90 = "";
        public String resv_91 = "";
        public String resv_92 = "";
        public String resv_93 = "";
        public String resv_94 = "";
        public String resv_95 = "";
        public String resv_96 = "";
        public String resv_97 = "";
        public String resv_98 = "";
        public String resv_99 = "";
        /// <summary>
        /// The numbering stops at 100. No array or collection backs these fields, so any addition
        /// or removal has to be a new named field.
        /// </summary>
        public String resv_100 = "";

        /// <summary>
        /// Sets only isFullUpdateOnSave; the numbered fields rely on their initializers.
        /// </summary>
        public SaveSet()
        {
            isFullUpdateOnSave = "";
        }

    }
}
