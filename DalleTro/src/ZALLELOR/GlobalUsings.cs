// Espaces de noms communs à tout le projet : le service ToolsService (ancienne référence web
// "ToolsServices") et les pièces partagées avec les compléments (ZALLELOR.MOFDll, ZALLELOR.ClassLibrary).
global using ToolsServices = ZALLELOR.WebServicesWrapper.ToolsService;
global using ZALLELOR.MOFDll;
global using ZALLELOR.ClassLibrary;
