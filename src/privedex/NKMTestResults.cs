using System;

namespace privedex
{
    /// <summary>
    /// Результаты выполнения теста НКМ.
    /// </summary>
    public class NKMTestResults
    {
        /// <summary>
        /// Версия ПО устройства сопряжения
        /// </summary>
        public string SWVersion { get; set; }
        /// <summary>
        /// Дата текущего отечта.
        /// </summary>
        public DateTime ReportDate { get; set; }
        /// <summary>
        /// Серийный номер устройства сопряжения
        /// </summary>
        public string InterfaceDeviceSerialNumber { get; set; }
        /// <summary>
        /// Модель тахографа
        /// </summary>
        public string TachographModel { get; set; }
        /// <summary>
        /// Серийный номер тахографа
        /// </summary>
        public string TachographSerialNumber { get; set; }
        /// <summary>
        /// Жизненный цикл модуля.
        /// </summary>
        public string LifeCycle { get; set; }
        /// <summary>
        /// Технические признаки.
        /// </summary>
        public string ExtSigns { get; set; }
        /// <summary>
        /// ФИО пользователя, под именем которого проводится тестирование.
        /// </summary>
        public string FIO { get; set; }
        /// <summary>
        /// Серийный номер сессии тестирования НКМ.
        /// </summary>
        public string SerialNumber { get; set; }
        /// <summary>
        /// Результаты тестирования аппаратного обеспечения
        /// </summary>
        public string HardwareResult { get; set; }
        /// <summary>
        /// Последнее исключение, если есть.
        /// </summary>
        public string LastException { get; set; }
        /// <summary>
        /// Результаты проверки состояния инициализации НКМ.
        /// </summary>
        public string InitializationResult { get; set; }
        /// <summary>
        /// Результаты проверки сертификатов на устройстве сопряжения.
        /// </summary>
        public string CertificatesResult { get; set; }
        /// <summary>
        /// Результаты проверки заряда элемента питания.
        /// </summary>
        public string BatteryResult { get; set; }
        /// <summary>
        /// Результаты проверки подлинности карты НКМ, установленной в устройстве сопряжения.
        /// </summary>
        public string CardAuthentication { get; set; }
        /// <summary>
        /// HW* values hold per-component hardware test outcomes as display strings, one for each
        /// module that is checked.
        /// </summary>
        public string HWNavigationModule { get; set; }
        public string HWNavigationModuleTest { get; set; }
        public string HWCryptoModule { get; set; }
        public string HWAccelerometer { get; set; }
        public string HWClock { get; set; }
        public string HWNCM { get; set; }
        public string HWStorage { get; set; }
        /// <summary>
        /// InitState_* values split the initialization check into its stages: init, certificates,
        /// module activation, vehicle activation and blocked state.
        /// </summary>
        public string InitState_Init { get; set; }
        public string InitState_Certs { get; set; }
        public string InitState_ModuleActivation { get; set; }
        public string InitState_VehicleActivation { get; set; }
        public string InitState_Blocked { get; set; }
    }
}
