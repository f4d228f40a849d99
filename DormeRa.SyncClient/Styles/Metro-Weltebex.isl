<?xml version="1.0" encoding="utf-8"?>
<!-- Placeholder for the application style library loaded by Program.Main through StyleManager.Load. -->
<styleLibrary />
