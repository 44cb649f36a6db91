// ReSharper disable once CheckNamespace
namespace MPT2HartCmd2
{
    public enum SSModFlags : ushort
    {
        // состояние системы
        RAM_TEST_ERROR = 1,     // ошибка тестирования ОЗУ - безусловно фатальная ошибка !
        FLASH_CRC_ERROR = 2,     // возникает когда на завершающей стадии инициализации.
        BADCRC_IN_SEGMENT_INFO = 4,     //Segment Info содержит ошибку
        OSCILLATOR_FAULT = 8,     // внешний осциллятор не работает или отсутствует
        HT430_INIT_ERROR = 16,    // невозможно произвести инициализацию платы HT430

        // ошибки в работе блоков секции HT410
        ADC_INTERFACE_MASTER_ERROR = 32,    // на этапе тестирования обнаружена ошибка в работе АЦП (мастер)
        ADC_INTERFACE_SLAVE_ERROR = 64,    // на этапе тестирования обнаружена ошибка в работе АЦП (слейв)
        ADC_NOT_RESPONDED = 128,   // нет связи с блоком
        // состояние датчика и самого МПТ
        SENSOR_FAILURE = 256,   // неисправность датчика
        SENSOR_NOT_CONNECTED = 512,    // отсутствует подключение датчика
        PRIMARY_VARIABLE_NOT_VALID = 1024,    // первичная переменная не является валидной
        PRIMARY_VARIABLE_OUT_OF_LIMITS = 2048,   // первичная переменная не лежит в допустимых пределах
        SECONDARY_VARIABLE_OUT_OF_LIMITS = 4096,   // вторичная переменная не лежит в допустимых пределах
        ANALOG_OUTPUT_SATURATED = 8192,   // аналоговый выход находится в состоянии насыщения
        OUTPUT_CURRENT_FIXED = 16384,   // выходной ток находится в фиксированном состоянии
        HOT_START_OCCURE = 32768    // hot start модема
    }

    public enum GenFlags : ushort
    {
        FLAG_1SEK = 1,
        FLAG_100MS = 2,
        FLAG_START_MP = 4,
        FLAG_MP_RUNNING = 8,
        FLAG_SETTINGS_CHANGED = 16,
        FLAG_INTERNAL_RJ = 32,
        FLAG_COMP_MODE = 64,
        FLAG_I_COMP_MODE = 128,
        FLAG_COMP_TEST_MODE = 256,
        FLAG_TX_INPROGRESS = 512,
        FLAG_SET_4mA_CURRENT = 1024,
        RESET_DEVICE = 8192,
        FLAG_CURRENT_UPDATED = 16384,
        FLAG_DATA_READY = 32768
    }

    public enum DigitalFiltersEnableMask : byte
    {
        ThresholdFilterEnabled = 128,
        BurnOutFilterEnabled = 64
    }

    /// <summary>
    /// Bit flags that can combine; values 16 and 32 are not defined here.
    /// </summary>
    public enum CompensationStatusFlags
    {
        InProgress = 1,
        Overflow = 2,
        BadVRef = 4,
        MeasError = 8,
        BadTableCrc = 64,
        EmptyTable = 128
    }

    /// <summary>
    /// Note that PVMaxError is bit 0 and PVMinError is bit 1, the reverse of their order of
    /// declaration.
    /// </summary>
    public enum CompensationTestStatusFlags
    {
        PVMinError = 2,
        PVMaxError = 1,
        InProgress = 128
    }

    public enum UserTableInfoStatusFlags : byte
    {
        OK = 0,
        TooFewPoints = 1,
        EmptyTable = 2,
        NotMonotonous = 4,
        BadCrc = 8,
        BadRelations = 16
    }

    public enum UserTableStatusFlags : byte
    {
        OK = 0000,

        /// <summary>
        /// Each value is a single bit, so several failures can be set at once; OK means no bit is
        /// set.
        /// </summary>
        TheSameRecord = 0001,
        DeleteError = 1 << 1,
        NotMonotonous = 1 << 2,
        BadCrc = 1 << 3,
        BadRelations = 1 << 4,
        NotForUse = 1 << 5,
        NotEnoughFreeSpace = 1 << 6,
        BadEntryValue = 1 << 7
    }

    // режимы CJC
    public enum RJTypes : byte
    {
        NoCJC = 0,
        WithCJC = 1,
        ExternalCJC = 2
    }

    // входные диапазоны аналоговых модулей
    public enum InputRanges : byte
    {
        /// <summary>
        /// The top bit (0x80) separates resistance ranges from voltage ranges, and the low bit
        /// picks the larger range in each pair.
        /// </summary>
        _100_mV = 0,
        _1_V = 0x01,
        _400_Ohm = 0x80,
        _2200_Ohm = 0x81,
        _zero_100mV = 0xF0,
        _zero_1V = 0xF1
    }
    // Режимы работы для датчика
    public enum SensorConnections : byte
    {
        /// <summary>
        /// Unnumbered, so it takes 0 and the values run 0 to 4 in order.
        /// </summary>
        _2_Wire,
        _3_Wire = 1,
        _4_Wire = 2,
        _2x2_Wire = 3,
        _2x3_Wire = 4
    }
    // Режимы NAMUR, "размер" аварийного тока
    public enum IMode : byte
    {
        /// <summary>
        /// Bit flags combined into one mode byte; the low three bits are not defined here.
        /// </summary>
        NAMUR_MODE = 0x80,
        ALARM_CURRENT_HI = 0x40,
        ALARM_CURRENT_CUSTOM = 0x20,
        ALARM_LIMITS_CUSTOM = 0x10,
        ALARM_CURRENT_LAST_VALUE = 0x08
    };
    /// <summary>
    /// Not a flag set: each status is a whole byte value, so compare it with == rather than testing
    /// bits.
    /// </summary>
    public enum ds33Status
    {
        Ok = 0x80,
        Uncertain_ValueTooLow = 0x41,
        Uncertain_ValueTooHigh = 0x42,
        Uncertain_LastUsableValue = 0x44,
        Uncertain_SensorConversionNotAccurate = 0x50,
        Uncertain_SensorCalibrationLowLimited = 0x65,
        Uncertain_SensorCalibrationHighLimited = 0x66,
        Bad_NotSpecific = 0x00,
        Bad_ConfigurationError = 0x04,
        Bad_NotConnected = 0x28,
        Bad_SensorFailure = 0x10,
        Bad_SensorFailureLowLimited = 0x11,
        Bad_SensorFailureHighLimited = 0x12,
        Bad_NoCommunication = 0x14,
        Bad_DeviceFailure = 0x0C
    }
}
