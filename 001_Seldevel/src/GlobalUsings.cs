global using Cu = PingHistory.MeasurementStore;
